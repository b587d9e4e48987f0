using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Reader.MultiskanGO.Domain
{
	/// <summary>
	///  The capability of a connected Multiskan GO unit
	/// </summary>
	public class InstrumentCapability : IInstrumentCapability
	{
		/// <summary>
		///  Builds the capability of the given unit
		/// </summary>
		/// <param name="instrument">the connected unit</param>
		public InstrumentCapability(Instrument instrument)
		{
			Name = instrument.Name + " " + instrument.SerialNumber;
		}

		/// <summary>
		///  The unit's name and serial number
		/// </summary>
		public string Name { get; }

		/// <summary>
		///  The lowest wavelength in nm the unit measures
		/// </summary>
		public int MinWavelength => 200;

		/// <summary>
		///  The highest wavelength in nm the unit measures
		/// </summary>
		public int MaxWavelength => 1000;
	}
}
