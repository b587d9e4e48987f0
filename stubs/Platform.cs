// Stand-in for the MIP platform (Platform.Domain, FileStorage, ApplicationServices): only what the Multiskan GO module calls.
using System.Collections.Generic;
using System.Linq;

namespace Brimerel.MIP.Platform.Domain
{
	public interface ILog { }
	public interface IEventPublisher { }
	public interface IAuthorization { }
	public class ApplicationInformation { }

	public class Instrument
	{
		public string Name { get; set; }
		public string SerialNumber { get; set; }
	}

	public class Step
	{
		public string Type { get; set; }
		public int Wavelength { get; set; } // 0: none
	}

	public class Session
	{
		public string Name { get; set; }
		public Protocol Protocol { get; set; } = new Protocol();
		public Instrument Instrument { get; set; }
	}

	public interface IDomainStepCreator { Step CreateStep(string type); }

	public class Protocol
	{
		public List<Step> Steps { get; } = new List<Step>();
		public bool PathlengthCorrection { get; set; }
		public bool IsPlcMeasurement() => PathlengthCorrection;

		// Water peak (977 nm) and reference (900 nm) readings, which correct photometric steps.
		public bool AddPlcMeasurementSteps(IDomainStepCreator creator)
		{
			if (!Steps.Any(s => s.Type == "Photometric")) return false;
			Step water = creator.CreateStep("Photometric"), reference = creator.CreateStep("Photometric");
			if (water == null || reference == null) return false;
			water.Wavelength = 977;
			reference.Wavelength = 900;
			Steps.Add(water);
			Steps.Add(reference);
			return true;
		}
	}

	public interface IInstrumentCapability
	{
		string Name { get; }
		int MinWavelength { get; }
		int MaxWavelength { get; }
	}

	public abstract class PreExecutionChecker { public abstract bool Check(Session session); }

	public class ExecutionLog
	{
		public List<string> ViewData { get; } = new List<string>();

		public void FillViewData(Session session, IInstrumentCapability capability)
		{
			ViewData.Add("Session: " + session.Name);
			ViewData.Add($"Instrument: {capability.Name} ({capability.MinWavelength}-{capability.MaxWavelength} nm)");
			foreach (Step step in session.Protocol.Steps)
				ViewData.Add(step.Wavelength == 0 ? step.Type : $"{step.Type} {step.Wavelength} nm");
		}
	}

	public interface IExecutionEngine
	{
		void ExecuteSession(Session session, bool leavePlateIn, decimal calibrationTime, bool smartExecution, bool contaminationChecks);
	}

	// Stand-in for the instrument: keeps the session it ran and whether the plate was left in.
	public class SimulatedEngine : IExecutionEngine
	{
		public Session Session { get; private set; }
		public bool LeavePlateIn { get; private set; }

		public void ExecuteSession(Session session, bool leavePlateIn, decimal calibrationTime, bool smartExecution, bool contaminationChecks)
		{
			Session = session;
			LeavePlateIn = leavePlateIn;
		}
	}
}

namespace Brimerel.MIP.Platform.FileStorage
{
	public class ApplicationSettings { public bool LeavePlateInAfterExecution { get; set; } }

	// The host loads the settings from its store; here they are held in memory.
	public class Repository
	{
		public static Repository Instance { get; } = new Repository();
		public ApplicationSettings StoredApplicationSettings { get; } = new ApplicationSettings();
	}
}

namespace Brimerel.MIP.Platform.ApplicationServices
{
	using Brimerel.MIP.Platform.Domain;

	public abstract class ExecutionService
	{
		protected ExecutionService(IExecutionEngine engine, ILog log, IEventPublisher eventPublisher, IAuthorization authorization, ApplicationInformation appInfo)
		{
			Engine = engine;
			InitializePreExecutionChecker();
		}

		protected IExecutionEngine Engine { get; }
		protected PreExecutionChecker PreExecutionChecker { get; set; }
		protected abstract void InitializePreExecutionChecker();
		protected abstract void ExecutePreparationFunction(Session session);
		protected abstract void ExecuteFunction(Session session);
		protected abstract IDomainStepCreator GetDomainStepCreator();
		protected abstract void FillViewData(ExecutionLog log, Session session);

		public ExecutionLog Execute(Session session)
		{
			if (!PreExecutionChecker.Check(session)) throw new System.Exception("Pre-execution check failed");
			ExecutePreparationFunction(session);
			ExecuteFunction(session);
			ExecutionLog log = new ExecutionLog();
			FillViewData(log, session);
			return log;
		}
	}
}
