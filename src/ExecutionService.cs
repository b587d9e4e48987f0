using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Reader.Domain;

namespace Brimerel.MIP.Reader.MultiskanGO.ApplicationServices
{
	/// <summary>
	///  The execution service of Multiskan GO
	/// 
	/// 
	///  This service is needed to start the execution process.
	///  Its only needed to override the method InitializePreExecutionChecker, ExecuteFunction and FillViewData.
	///  Using these methods it’s possible to modify the execution behavior of the commands.
	/// </summary>
	public class ExecutionService : Platform.ApplicationServices.ExecutionService
	{
		/// <summary>
		/// Passes every dependency straight to the platform base service; this class adds no state
		/// of its own.
		/// </summary>
		public ExecutionService(Platform.Domain.IExecutionEngine engine, Platform.Domain.ILog log, Platform.Domain.IEventPublisher eventPublisher, Platform.Domain.IAuthorization authorization, Platform.Domain.ApplicationInformation appInfo)
			: base(engine, log, eventPublisher, authorization, appInfo)
		{
		}

		/// <summary>
		///  The method populates the base PreExecutionChecker property with the MultiskanGO class
		/// </summary>
		protected override void InitializePreExecutionChecker()
		{
			PreExecutionChecker = new Domain.PreExecutionChecker();
		}

		/// <summary>
		///  The method ExecutePreparationFunction is called before the session
		///  preparation function is called.
		/// </summary>
		/// <param name="session">the session to execute</param>
		protected override void ExecutePreparationFunction(Platform.Domain.Session session)
		{
			// Steps are only added for PLC measurement protocols; any other protocol runs without
			// a preparation step.
			if (session.Protocol.IsPlcMeasurement())
			{
				// Uses the same MultiskanGO step creator that ExecuteFunction's engine and the
				// protocol managers rely on, so the added steps match this instrument's step
				// types.
				Platform.Domain.IDomainStepCreator stepcreator = GetDomainStepCreator();
				//add steps that are intentionally not created to PreStart Protocol,
				//but to the regular protocol (backwards compatibility)
				if (!session.Protocol.AddPlcMeasurementSteps(stepcreator))
				{
					// A failed insert stops the run before execution starts rather than letting
					// the session run with missing PLC steps.
					throw new System.Exception("Could not add plc measurement steps");
				}
			}
		}

		/// <summary>
		///  The method ExecuteFunction called when a session is executed.
		/// </summary>
		/// <param name="session">the session by which to call the function</param>
		protected override void ExecuteFunction(Platform.Domain.Session session)
		{
			// Smart execution, calibration time and contamination checks are fixed off or zero for
			// this reader; only the leave-plate-in flag comes from stored settings.
			bool smartExecution = false;
			// Read on every execution, so a changed application setting applies to the next run
			// without restarting the service.
			bool leavePlateIn = Platform.FileStorage.Repository.Instance.StoredApplicationSettings.LeavePlateInAfterExecution;
			decimal calibrationTime = 0;
			bool contaminationChecks = false;
			//start the execution of the session
			Engine.ExecuteSession(session, leavePlateIn, calibrationTime, smartExecution, contaminationChecks);
		}

		/// <summary>
		/// The method returns the MultiskanGO domain step creator
		/// </summary>
		protected override Platform.Domain.IDomainStepCreator GetDomainStepCreator()
		{
			return new Domain.DomainStepCreator();
		}

		/// <summary>
		///  The method FillViewData fill the execution log view from  execution log domain
		/// </summary>
		/// <param name="log">the log to first the session information</param>
		/// <param name="session">the session by which to fill the log</param>
		protected override void FillViewData(Platform.Domain.ExecutionLog log, Platform.Domain.Session session)
		{
			// Capabilities are built from the session's own instrument, so the log view reflects
			// the connected unit, not a default model.
			Domain.InstrumentCapability instrumentCapability = new Domain.InstrumentCapability(session.Instrument);
			log.FillViewData(session, instrumentCapability);
		}
	}
}
