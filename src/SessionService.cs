using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Reader.Domain;

namespace Brimerel.MIP.Reader.MultiskanGO.ApplicationServices
{
	/// <summary>
	///  The session service of Multiskan GO
	/// 
	/// 
	///  This service is used when a new session is created or opened.
	///  Its only needed to override the method GetProtocolManager, GetProtocolRules, GetResultRules and GetResultManager.
	///  Using these methods it’s possible to modify session initialization the commands.
	/// </summary>
	public class SessionService : Reader.ApplicationServices.SessionService
	{
		/// <summary>
		/// Needs no execution engine, unlike ExecutionService; it only prepares protocols and
		/// results.
		/// </summary>
		public SessionService(Platform.Domain.ILog log, Platform.Domain.IEventPublisher eventPublisher, Platform.Domain.IAuthorization authorization)
			: base(log, eventPublisher, authorization)
		{
		}

		/// <summary>
		/// The method returns a protocol manager used for scripting using 
		/// a MultiskanGO instrument.  The Protocol Manager returned will initialize 
		/// the protocol with the defined protocol rules of the MultiskanGO.
		/// </summary>
		/// <param name="protocol">the protocol used in the session</param>
		/// <param name="rules">the list of rules which must be applied to the protocol</param>
		/// <returns>This method returns the session protocol manager used for scripting using 
		/// a MultiskanGo Instrument and its rules</returns>
		public override IStepManager GetProtocolManager(Platform.Domain.Protocol protocol, IProtocolRules rules)
		{
			// A new manager is created per call, so no protocol edit state is shared between
			// sessions.
			ReaderProtocolManager protocolManager = new ReaderProtocolManager(new Domain.DomainStepCreator());
			// The rules are applied while the protocol is loaded, so the returned manager already
			// enforces them on later edits.
			protocolManager.EditProtocol(protocol, rules);
			return protocolManager;
		}

		/// <summary>
		/// The method returns the protocol rules object of the MultiskanGO given a
		/// session.  The returned protocol rules will be a ProtocolRules object.
		/// </summary>
		/// <param name="session">the session by which to return the protocol rules</param>
		/// <returns>This method returns all the protocol rules of this instrument</returns>
		public override IProtocolRules GetProtocolRules(Platform.Domain.Session session)
		{
			// Rules are bound to the given session, so they are rebuilt for each session rather
			// than reused.
			return new Domain.ProtocolRules(session);
		}

		/// <summary>
		/// The method returns the result rules object used for MultiskanGO.  
		/// The returned result rules will be a ReaderResultRules object.
		/// </summary>
		/// <param name="session">the session by which to return the result rules</param>
		/// <returns>This method returns that general reader result rules</returns>
		public override IResultRules GetResultRules(Session session)
		{
			// Uses the general reader result rules; MultiskanGO adds no result rules of its own.
			return new ReaderResultRules(session);
		}

		/// <summary>
		/// The method returns the result manager to use for the MultiskanGO.
		/// </summary>
		/// <param name="protocol">the protocol from which to extract the results</param>
		/// <param name="rules">the rules, used for creating a new result manager</param>
		/// <returns>The MultiskanGo result manager</returns>
		public override IResultManager GetResultManager(Platform.Domain.Protocol protocol, IResultRules rules)
		{
			// Uses the MultiskanGO step creator so result steps are recognised the same way as the
			// protocol steps built by GetProtocolManager.
			ReaderResultManager resultManager = new ReaderResultManager(new Domain.DomainStepCreator());
			resultManager.EditProtocol(protocol, rules);
			return resultManager;
		}

		/// <summary>
		///  The method FillViewData fill the execution log view from  execution log domain
		/// </summary>
		/// <param name="log">the log to first the session information</param>
		/// <param name="session">the session by which to fill the log</param>
		protected override void FillViewData(Platform.Domain.ExecutionLog log, Platform.Domain.Session session)
		{
			// Same log filling as in ExecutionService, so an opened session and an executed
			// session show the same log view.
			Domain.InstrumentCapability instrumentCapability = new Domain.InstrumentCapability(session.Instrument);
			log.FillViewData(session, instrumentCapability);
		}
	}
}
