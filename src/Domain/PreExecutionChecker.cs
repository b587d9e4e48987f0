using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Reader.MultiskanGO.Domain
{
	/// <summary>
	///  The pre-execution checker of Multiskan GO, which refuses sessions this instrument cannot run
	/// </summary>
	public class PreExecutionChecker : Platform.Domain.PreExecutionChecker
	{
		/// <summary>
		///  A session can run only with an instrument and at least one step, every step of a
		///  Multiskan GO step type and allowed by the session's protocol rules
		/// </summary>
		/// <param name="session">the session to check</param>
		public override bool Check(Session session)
		{
			if (session.Instrument == null || session.Protocol.Steps.Count == 0)
			{
				return false;
			}
			DomainStepCreator stepCreator = new DomainStepCreator();
			ProtocolRules rules = new ProtocolRules(session);
			return session.Protocol.Steps.TrueForAll(step => stepCreator.CreateStep(step.Type) != null && rules.IsAllowed(step));
		}
	}
}
