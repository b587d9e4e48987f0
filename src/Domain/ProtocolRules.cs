using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Reader.Domain;

namespace Brimerel.MIP.Reader.MultiskanGO.Domain
{
	/// <summary>
	///  The protocol rules of Multiskan GO, bound to the instrument of one session
	/// </summary>
	public class ProtocolRules : IProtocolRules
	{
		private readonly InstrumentCapability capability;

		/// <summary>
		///  Builds the rules from the capability of the session's instrument
		/// </summary>
		/// <param name="session">the session the rules apply to</param>
		public ProtocolRules(Session session)
		{
			capability = new InstrumentCapability(session.Instrument);
		}

		/// <summary>
		///  A step is allowed when it has no wavelength or one in the instrument's range
		/// </summary>
		/// <param name="step">the step to check</param>
		public bool IsAllowed(Step step)
		{
			return step.Wavelength == 0 || (step.Wavelength >= capability.MinWavelength && step.Wavelength <= capability.MaxWavelength);
		}
	}
}
