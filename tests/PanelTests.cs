using System.Linq;
using TellaDor.HUD;
using TellaDor.Services;
using TellaDor.Services.EnvironmentService;
using TellaDor.Services.EnvironmentService.EnvironmentParams;
using TellaDor.Services.Network;
using TellaDor.Services.Network.Messages;
using TellaDor.Services.Telemetry;
using UnityEngine;
using UnityEngine.UI;
using VehicleDynamics;
using Xunit;

public class PanelTests : ProgramTest
{
    private static bool RowShown(Component view) => view.transform.parent.gameObject.activeSelf;

    [Fact]
    public void SteeringWheelFollowsSteerPosition()
    {
        Program panel = Launch(Instructor);
        ITelemetryService telemetry = Resolve<ITelemetryService>(panel);
        telemetry.SetValue(TelemetryId.SteerPosition, 0.5f);
        HDES_PI_SteeringWheel wheel = Panel<HDES_PI_SteeringWheel>(Started(panel));
        Assert.Equal(-225.0f, wheel.Target.transform.rotation.eulerAngles.z);
        Assert.Equal("225º  >", wheel.DegreesText.text);

        telemetry.SetValue(TelemetryId.SteerPosition, -0.2f);
        Frames(1);
        Assert.Equal("<  90º", wheel.DegreesText.text);
    }

    [Fact]
    public void SteeringWheelHidesWithoutTelemetry()
    {
        Assert.False(Panel<HDES_PI_SteeringWheel>(Start(Instructor)).Panel.activeSelf);
    }

    [Fact]
    public void SpeedAndRpmShowWhileTheEngineRunsAndNotWithTheKeyOn()
    {
        Program panel = Start(Instructor);
        ITelemetryService telemetry = Resolve<ITelemetryService>(panel);
        HDES_PI_VelocityRPM texts = Panel<HDES_PI_VelocityRPM>(panel);
        string[] Texts() => new[] { texts.CurrentSpeedText, texts.RPMValueText, texts.MaxSpeedText, texts.AVGSpeedText }.Select(text => text.text).ToArray();
        telemetry.SetValue(TelemetryId.EngineRunning, true);
        telemetry.SetValue(TelemetryId.Velocity, -12.4f);
        telemetry.SetValue(TelemetryId.RPM, 2500.4f);
        Frames(1);
        Assert.Equal(new[] { "12", "2500", "---", "---" }, Texts());

        telemetry.SetValue(TelemetryId.Velocity, 80.0f);
        telemetry.SetValue(TelemetryId.AverageVelocity, 30.0f);
        telemetry.SetValue(TelemetryId.EngineRunning, false);
        telemetry.SetValue(TelemetryId.KeyState, 1);
        Frames(1);
        Assert.Equal(new[] { "", "", "80", "30" }, Texts());
    }

    [Fact]
    public void WeatherTogglesFollowTheEnvironmentChainsAndDustCloud()
    {
        Program simulator = Start(Simulator);
        Program panel = Start(Instructor);
        Until(() => Resolve<NetworkService>(panel).Client.isConnected);
        IEnvironmentService environment = Resolve<IEnvironmentService>(panel);
        HDES_PI_WeatherModifiers weather = Panel<HDES_PI_WeatherModifiers>(panel);
        Assert.False(weather.TerrainModifiersBodyCategory.activeSelf);
        Assert.True(RowShown(weather.LatAdherenceSelectable) && RowShown(weather.TrafficTwisterSelectable) && RowShown(weather.ChainsSelectable));

        environment.SetModifier(TModifier.FOG, true);
        environment.SetModifier(TModifier.OIL, true);
        environment.SetModifier(TModifier.OIL, false);
        Resolve<IVehicleService>(panel).RemoteMotorVehicle.GraphicVehicle.GetComponent<Chains>().SetChains(true);
        Resolve<IEnvironmentComponents>(panel).DustCloudEnvironment.SetEnabled(true);
        Assert.True(weather.FogButton.isOn && ((Toggle)weather.ChainsSelectable).isOn && ((Toggle)weather.DustCloudButton).isOn);
        Assert.False(weather.OilButton.isOn || weather.OilButton.interactable);
        Frames(1, 3.0f);
        Assert.True(weather.OilButton.interactable);

        weather.FogButton.isOn = false;
        Resolve<INetworkMessageService>(simulator).ServerSendMessageToAll(NetMessageType.NET_ERROR, new NetErrorNetMessage { Error = NetError.ENVIRONMENT });
        Until(() => weather.FogButton.isOn);
        environment.SetModifier(TModifier.OIL, true);
        environment.SetModifier(TModifier.OIL, false);
        panel.Screen.Hide();
        panel.Screen.Show(null);
        Assert.True(weather.OilButton.interactable);
    }

    [Fact]
    public void WeatherCategoriesFollowTheScenarioAndTheVehicle()
    {
        Program panel = Launch(new[] { "instructor", "SESSION_TIME=600", "SCENARIO=MOUNTAIN" });
        Frames(1);
        Resolve<IVehicleService>(panel).RemoteStaticInfo.ChainsAvailable = false;
        HDES_PI_WeatherModifiers weather = Panel<HDES_PI_WeatherModifiers>(Started(panel));

        Assert.True(weather.TerrainModifiersBodyCategory.activeSelf);
        Assert.False(RowShown(weather.LatAdherenceSelectable) || RowShown(weather.TrafficTwisterSelectable) || RowShown(weather.ChainsSelectable));
    }

    [Fact]
    public void WindTogglesFollowIntensityAndDirection()
    {
        Program panel = Start(Instructor);
        Resolve<IEnvironmentService>(panel).SetWind(TIntensity.HIGH, TDirection.LEFT);

        Assert.Equal(new[] { "HighLevelSelectable", "LeftDirectionSelectable" }, Panel<HDES_PI_Wind>(panel).GetComponentsInChildren<Toggle>().Where(toggle => toggle.isOn).Select(toggle => toggle.name));
    }

    [Fact]
    public void WindCategoriesHideWithoutTheProductsWindPanel()
    {
        string configuration = Configuration("Instructor.xml", "ProductHasWindPanel=\"true\"", "ProductHasWindPanel=\"false\"");
        HDES_PI_Wind wind = Panel<HDES_PI_Wind>(Started(Launch(Instructor, configuration)));

        Assert.False(wind.WindIntensityRectTransform.gameObject.activeSelf || wind.WindDirectionRectTransform.gameObject.activeSelf);
    }

    [Fact]
    public void WebcamOfTheSimulatorPlaysOnTheButton()
    {
        WebCamTexture.devices = new[] { new WebCamDevice { name = "Cabin camera" } };
        HDES_PI_Webcam webcam = Panel<HDES_PI_Webcam>(Start(Instructor));

        webcam.buttonOff.onClick.Invoke();
        Assert.Equal(Color.white, webcam.webcamImage.color);
        webcam.buttonOff.onClick.Invoke();
        Assert.Equal(Color.black, webcam.webcamImage.color);
        Assert.False(webcam.foscamImage);
    }

    [Fact]
    public void WithoutACameraDeviceTheFoscamStreamPlays()
    {
        HDES_PI_Webcam webcam = Panel<HDES_PI_Webcam>(Start(Instructor));

        webcam.buttonOff.onClick.Invoke();
        Assert.Equal("rtsp://admin:admin@127.0.0.1:554/videoSub", webcam.PlayVlc.Url);
        webcam.buttonOff.onClick.Invoke();
        Assert.Null(webcam.PlayVlc.Url);
        Assert.False(webcam.webcamImage);
    }

    [Fact]
    public void WithoutAnyCameraTheNotAllowedTextShows()
    {
        string configuration = Configuration("Instructor.xml", "RemoteSerialNumber=\"SMK-0001\"", "RemoteSerialNumber=\"SMK-0002\"");
        HDES_PI_Webcam webcam = Panel<HDES_PI_Webcam>(Started(Launch(Instructor, configuration)));

        Assert.True(webcam.infoText.gameObject.activeSelf);
        Assert.Equal("The camera is not available", webcam.infoText.text);
    }
}
