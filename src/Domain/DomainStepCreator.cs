using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Reader.MultiskanGO.Domain
{
	/// <summary>
	///  The step creator of Multiskan GO, which makes the step types this instrument can run
	/// </summary>
	public class DomainStepCreator : IDomainStepCreator
	{
		private static readonly string[] StepTypes = { "Photometric", "Spectrum", "Shake", "Incubate" };

		/// <summary>
		///  The method returns a new step of the given type, or null when Multiskan GO has no such step
		/// </summary>
		/// <param name="type">the type of the step to create</param>
		public Step CreateStep(string type)
		{
			if (System.Array.IndexOf(StepTypes, type) < 0)
			{
				return null;
			}
			return new Step { Type = type };
		}
	}
}
