// Stand-in for the MIP platform's reader layer (Reader.Domain, Reader.ApplicationServices): only what the Multiskan GO module calls.
using System.Collections.Generic;
using System.Linq;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Reader.Domain
{
	public interface IProtocolRules { bool IsAllowed(Step step); }
	public interface IStepManager { Step AddStep(string type, int wavelength); }

	public class ReaderProtocolManager : IStepManager
	{
		private readonly IDomainStepCreator creator;
		private Protocol protocol;
		private IProtocolRules rules;

		public ReaderProtocolManager(IDomainStepCreator creator) { this.creator = creator; }

		public void EditProtocol(Protocol protocol, IProtocolRules rules)
		{
			this.protocol = protocol;
			this.rules = rules;
		}

		// Null when the creator has no such step type or the rules refuse the step.
		public Step AddStep(string type, int wavelength)
		{
			Step step = creator.CreateStep(type);
			if (step == null) return null;
			step.Wavelength = wavelength;
			if (!rules.IsAllowed(step)) return null;
			protocol.Steps.Add(step);
			return step;
		}
	}

	public interface IResultRules { bool HasResult(Step step); }

	public class ReaderResultRules : IResultRules
	{
		public ReaderResultRules(Session session) { }
		public bool HasResult(Step step) => step.Type == "Photometric" || step.Type == "Spectrum";
	}

	public interface IResultManager { List<Step> Results { get; } }

	public class ReaderResultManager : IResultManager
	{
		private readonly IDomainStepCreator creator;
		private Protocol protocol;
		private IResultRules rules;

		public ReaderResultManager(IDomainStepCreator creator) { this.creator = creator; }

		public void EditProtocol(Protocol protocol, IResultRules rules)
		{
			this.protocol = protocol;
			this.rules = rules;
		}

		public List<Step> Results => protocol.Steps.Where(s => creator.CreateStep(s.Type) != null && rules.HasResult(s)).ToList();
	}
}

namespace Brimerel.MIP.Reader.ApplicationServices
{
	using Brimerel.MIP.Reader.Domain;

	public abstract class SessionService
	{
		protected SessionService(ILog log, IEventPublisher eventPublisher, IAuthorization authorization) { }

		public IStepManager ProtocolManager { get; private set; }
		public IResultManager ResultManager { get; private set; }
		public ExecutionLog Log { get; private set; }
		public abstract IStepManager GetProtocolManager(Protocol protocol, IProtocolRules rules);
		public abstract IProtocolRules GetProtocolRules(Session session);
		public abstract IResultRules GetResultRules(Session session);
		public abstract IResultManager GetResultManager(Protocol protocol, IResultRules rules);
		protected abstract void FillViewData(ExecutionLog log, Session session);

		public void Open(Session session)
		{
			ProtocolManager = GetProtocolManager(session.Protocol, GetProtocolRules(session));
			ResultManager = GetResultManager(session.Protocol, GetResultRules(session));
			Log = new ExecutionLog();
			FillViewData(Log, session);
		}
	}
}
