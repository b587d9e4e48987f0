/*
 * Builds a session on a fixed unit and opens it, so that steps go through the unit's rules. Each
 * command-line argument becomes a setting or a step. The session is then executed on the simulated
 * engine, and the program prints the log lines, the result count and whether the plate was left
 * in.
 */
using System;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Platform.FileStorage;
using Brimerel.MIP.Reader.MultiskanGO.ApplicationServices;

// Does the platform's part: opens a session on a unit, adds the given steps and executes it.
Session session = new Session { Name = "Example", Instrument = new Instrument { Name = "Multiskan GO", SerialNumber = "SN-0001" } };
SessionService sessionService = new SessionService(null, null, null);
sessionService.Open(session);
foreach (string arg in args)
{
	if (arg == "plc")
		session.Protocol.PathlengthCorrection = true;
	else if (arg == "leave")
		Repository.Instance.StoredApplicationSettings.LeavePlateInAfterExecution = true;
	else
	{
		string[] parts = arg.Split(':');
		// An argument such as "Photometric:450" splits into type "Photometric" and 450 nm. An
		// argument such as "Shake" has no colon, so its wavelength is 0, which means none.
		Step step = sessionService.ProtocolManager.AddStep(parts[0], parts.Length > 1 ? int.Parse(parts[1]) : 0);
		Console.WriteLine(arg + (step == null ? " refused" : " added"));
	}
}
SimulatedEngine engine = new SimulatedEngine();
try
{
	// A refused session throws here and only its message is printed. In that case no results or
	// plate state are shown.
	ExecutionLog log = new ExecutionService(engine, null, null, null, new ApplicationInformation()).Execute(session);
	log.ViewData.ForEach(Console.WriteLine);
	Console.WriteLine("Results: " + sessionService.ResultManager.Results.Count);
	Console.WriteLine("Plate left in: " + engine.LeavePlateIn);
}
catch (Exception e)
{
	Console.WriteLine(e.Message);
}
