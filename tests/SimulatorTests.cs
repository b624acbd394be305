using System.Linq;
using TellaDor.Services;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class SimulatorTests : ProgramTest
{
    [Fact]
    public void StartInitializesServicesThenTheScene()
    {
        Program simulator = Start(Simulator);

        Assert.True(Resolve<IOutputService>(simulator).IsServiceReady);
        Assert.True(Resolve<NetworkService>(simulator).IsServiceReady);
        Assert.True(SMK3DOFHandler.Active);
        Assert.InRange(simulator.TimeManager.GetTime(), 599.0f, 600.0f);
        Until(() => NetworkServer.connections.Count == 1);
    }

    [Fact]
    public void SceneAssetsAreHiddenOnLoad()
    {
        Program simulator = Start(Simulator);

        // activeSelf checks only the object's own flag, so a hidden parent would not make this
        // pass.
        Assert.All(simulator.Objects.Where(gameObject => gameObject.name.EndsWith("Asset")), asset => Assert.False(asset.activeSelf));
    }

    [Fact]
    public void OutputReachesPlatformAndBabel()
    {
        Program simulator = Start(Simulator);
        IOutputService output = Resolve<IOutputService>(simulator);

        output.SetPlatformRotation(new Vector3(1.0f, 0.0f, -1.0f));
        output.SetPlatformAcceleration(new Vector3(1.0f, 0.0f, -1.0f));
        // Both calls feed the same platform, so this expected array is the combined result of the
        // rotation and the acceleration.
        Assert.Equal(new[] { 0.0f, 1.0f, 1.0f, 1.0f, 0.5f }, SMK3DOFHandler.Motion);
        Assert.Equal(new Vector3(1.0f, 0.0f, -1.0f), Resolve<IPlatformService>(simulator).GetCurrentAcceleration());

        output.RumbleOnRoughTerrain(0.7f);
        Assert.Equal(RumbleType.RoughTerrain.Value, SMK3DOFHandler.RumbleType);
        Assert.Equal(0.7f, SMK3DOFHandler.RumbleIntensity);
        output.RumbleOnStallSituation();
        Assert.Equal(RumbleType.StallEffect.Value, SMK3DOFHandler.RumbleType);

        output.StartFeelingOutput();
        output.SetDefaultFeeling();
        output.UpdateSelfAligningTorque(0.4f);
        output.LockSteering(true);
        output.LockGearbox(true);
        output.WriteValue(BabelSignal.RPMVibration, 0.2f);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { SMKBabel.Active, SMKBabel.Locked, SMKBabel.VehicleStarted });
        Assert.Equal(new[] { 0.5f, 0.5f, 0.5f }, SMKBabel.Wheel);
        Assert.Equal(new[] { 0.5f, 0.0f }, SMKBabel.Road);
        Assert.Equal(new[] { 0.4f, 0.0f, 0.0f, 0.0f, 0.0f }, SMKBabel.Dynamic);
        Assert.Equal(1.0f, BabelInput.Signals[BabelSignal.GearLock]);
        Assert.Equal(0.2f, BabelInput.Signals[BabelSignal.RPMVibration]);
        Assert.True(output.ChangeBabelModuleParameter(2, 7));
        Assert.Equal(7, BabelInput.ModuleParameters[2]);
        Assert.True(output.ReloadBabelConfig("truck"));
        Assert.Equal("truck", BabelInput.Config);

        simulator.Dispose();
        // Disposing returns every motion channel to the neutral 0.5 and stops any rumble.
        Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f }, SMK3DOFHandler.Motion);
        Assert.Equal(0.0f, SMK3DOFHandler.RumbleIntensity);
    }

    [Fact]
    public void RumbleWithoutIntensityStopsRumblingAndReleasesTheBrakePedal()
    {
        IOutputService output = Resolve<IOutputService>(Start(Simulator));
        output.RumbleOnIgnitionSituation(0.6f);
        output.RumbleBrakePedal(0.3f);

        // A zero intensity on any rumble kind stops the current rumble and also clears the brake
        // vibration, which was set by a separate call.
        output.RumbleOnSmoothTerrain(0.0f);

        Assert.Equal(-1, SMK3DOFHandler.RumbleType);
        Assert.Equal(0.0f, BabelInput.Signals[BabelSignal.BrakeVibration]);
    }

    [Theory]
    [InlineData(false, true, 1, "Platform Failed")]
    [InlineData(true, false, 3, "Babel Failed")]
    public void DeviceThatDoesNotAnswerStopsTheStart(bool platform, bool babel, int subCode, string message)
    {
        // These flags must be set before Launch so that the device check during startup sees the
        // missing device.
        SMK3DOFHandler.Connected = platform;
        BabelInput.Connected = babel;
        Program simulator = Launch(Simulator);
        string failure = null;
        // The handlers are attached after Launch but before any frames run, so a failure during
        // startup is still captured.
        Resolve<IOutputService>(simulator).OnServiceFailed += (service, code, sub, text) => failure = code + "/" + sub + " " + text;
        bool loaded = false;
        Resolve<IOrchestrator>(simulator).OnLoadComplete += () => loaded = true;

        Frames(20);

        // Both devices report failure code 41, and the sub code tells them apart: 1 for the
        // platform, 3 for Babel.
        Assert.Equal("41/" + subCode + " " + message, failure);
        Assert.False(loaded);
    }

    [Fact]
    public void WithoutHardwareTheFakeServicesStandIn()
    {
        SMK3DOFHandler.Connected = false;
        BabelInput.Connected = false;
        string configuration = Configuration("Simulator.xml", "HasPlatform=\"true\" HasForceFeedback=\"true\"", "HasPlatform=\"false\" HasForceFeedback=\"false\"");

        Program simulator = Started(Launch(Simulator, configuration));

        Assert.True(Resolve<IOutputService>(simulator).IsServiceReady);
        Assert.IsType<FakeOutputService>(Resolve<IOutputService>(Start(Instructor)));
    }
}
