/*
 * Tests the Multiskan GO services end to end against the simulated engine: protocol edits limited
 * to the unit's 200–1000 nm range, result listing, execution with pathlength correction, and
 * sessions stopped before they reach the engine. xUnit creates a new class instance for each test,
 * so each test starts with an empty session and an unused engine.
 */
using System;
using System.Linq;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Platform.FileStorage;
using Brimerel.MIP.Reader.MultiskanGO.ApplicationServices;
using Xunit;

public class ModuleTests
{
	private readonly SimulatedEngine engine = new SimulatedEngine();
	private readonly Session session = new Session { Name = "Test", Instrument = new Instrument { Name = "Multiskan GO", SerialNumber = "7" } };

	private SessionService Open()
	{
		SessionService service = new SessionService(null, null, null);
		service.Open(session);
		return service;
	}

	private ExecutionLog Execute() => new ExecutionService(engine, null, null, null, new ApplicationInformation()).Execute(session);

	[Fact]
	public void OpenedSessionEditsProtocolByUnitRulesAndGivesResultsAndLog()
	{
		SessionService service = Open();
		Assert.Contains("Instrument: Multiskan GO 7 (200-1000 nm)", service.Log.ViewData);
		// The range is inclusive, so 200 and 1000 are accepted. Shake and Spectrum at 0 nm carry
		// no wavelength, which the rules allow.
		foreach (var (type, nm) in new[] { ("Photometric", 200), ("Photometric", 1000), ("Shake", 0), ("Spectrum", 0) })
			Assert.NotNull(service.ProtocolManager.AddStep(type, nm));
		// 199 and 1001 lie one nm outside the range, and Fluorometric is not a step type of this
		// unit.
		foreach (var (type, nm) in new[] { ("Photometric", 199), ("Photometric", 1001), ("Fluorometric", 485) })
			Assert.Null(service.ProtocolManager.AddStep(type, nm));
		Assert.Equal(4, session.Protocol.Steps.Count);
		// Shake stays in the protocol but gives no result, so only three of the four steps are
		// expected.
		Assert.Equal(new[] { "Photometric", "Photometric", "Spectrum" }, service.ResultManager.Results.Select(s => s.Type));
	}

	[Fact]
	public void ExecuteRunsPlcSessionOnEngineWithStoredLeavePlateIn()
	{
		Open().ProtocolManager.AddStep("Photometric", 450);
		session.Protocol.PathlengthCorrection = true;
		Repository.Instance.StoredApplicationSettings.LeavePlateInAfterExecution = true;
		ExecutionLog log = Execute();
		Assert.Same(session, engine.Session);
		Assert.True(engine.LeavePlateIn);
		// Pathlength correction is expected to append the 977 nm and 900 nm readings after the 450
		// nm step.
		Assert.Equal(new[] { 450, 977, 900 }, session.Protocol.Steps.Select(s => s.Wavelength));
		Assert.Equal(new[] { "Session: Test", "Instrument: Multiskan GO 7 (200-1000 nm)", "Photometric 450 nm", "Photometric 977 nm", "Photometric 900 nm" }, log.ViewData);
	}

	[Fact]
	public void PlcRunWithoutPhotometricStepStopsBeforeEngine()
	{
		session.Protocol.Steps.Add(new Step { Type = "Incubate" });
		session.Protocol.PathlengthCorrection = true;
		Assert.Equal("Could not add plc measurement steps", Assert.Throws<Exception>(() => Execute()).Message);
		Assert.Null(engine.Session);
	}

	/// <summary>
	/// The cases are: no instrument, no steps, a step type the unit lacks, and 1200 nm, which is
	/// above the 1000 nm maximum.
	/// </summary>
	[Theory]
	[InlineData(false, "Shake", 0)]
	[InlineData(true, null, 0)]
	[InlineData(true, "Fluorometric", 0)]
	[InlineData(true, "Photometric", 1200)]
	public void CheckerRefusesSessionsTheUnitCannotRun(bool unit, string type, int nm)
	{
		if (!unit) session.Instrument = null;
		if (type != null) session.Protocol.Steps.Add(new Step { Type = type, Wavelength = nm });
		Assert.Equal("Pre-execution check failed", Assert.Throws<Exception>(() => Execute()).Message);
		Assert.Null(engine.Session);
	}
}
