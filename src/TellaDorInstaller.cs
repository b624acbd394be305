/*
 * Zenject installer that builds the container for the mode set in the inspector. It loads the
 * configuration from StreamingAssets, binds it and the mode as instances, and binds the core
 * services as singletons through their interfaces. It then picks hardware services from the
 * product model. Non-lazy bindings are created when the container starts.
 */
using System.IO;
using TellaDor.Configuration;
using TellaDor.Services;
using TellaDor.Services.EnvironmentService;
using TellaDor.Services.PhysicEnvironmentService;
using TellaDor.SimulatorModes;
using UnityEngine;
using Zenject;

public class TellaDorInstaller : MonoInstaller
{
    public Mode Mode;
    public string ConfigurationFile;

    public override void InstallBindings()
    {
        // Loaded during binding because the product model read below decides which bindings to
        // make.
        Configuration configuration = Configuration.Load(Path.Combine(Application.streamingAssetsPath, ConfigurationFile));
        Container.Bind<IConfiguration>().FromInstance(configuration);
        Container.Bind<ISimulatorModes>().FromInstance(new SimulatorModes(Mode));

        Container.Bind<GlobalOrchestratorFromList>().AsSingle().NonLazy();
        Container.BindInterfacesTo<Orchestrator>().AsSingle();
        Container.BindInterfacesTo<GUIService>().AsSingle();
        Container.BindInterfacesTo<CoroutineService>().AsSingle();
        Container.BindInterfacesTo<ContextService>().AsSingle();
        // Also bound to itself because NetworkMessageService takes the concrete NetworkService in
        // its constructor.
        Container.BindInterfacesAndSelfTo<NetworkService>().AsSingle();
        Container.BindInterfacesTo<NetworkMessageService>().AsSingle();
        Container.BindInterfacesTo<TelemetryService>().AsSingle();
        Container.BindInterfacesTo<VehicleService>().AsSingle();
        // Also bound to itself, which exposes Load, a method ISceneReplayService does not declare.
        Container.BindInterfacesAndSelfTo<SceneReplayService>().AsSingle();
        Container.BindInterfacesTo<EnvironmentManager>().AsSingle();
        Container.BindInterfacesTo<EnvironmentComponents>().AsSingle();
        Container.BindInterfacesTo<PhysicEnvironment>().AsSingle();

        // A PI product gets only the fake output service; IPlatformService and
        // IForceFeedbackService stay unbound, so nothing resolved in that case may depend on them.
        if (configuration.ProductModel.IsPI)
        {
            Container.BindInterfacesTo<FakeOutputService>().AsSingle();
        }
        else
        {
            Container.BindInterfacesTo<OutputService>().AsSingle();

            if (configuration.ProductModel.HasPlatform)
            {
                Container.Bind<IPlatformService>().To<PlatformService>().AsSingle();
            }
            else
            {
                Container.Bind<IPlatformService>().To<FakePlatformService>().AsSingle();
            }

            if (configuration.ProductModel.HasForceFeedback)
            {
                Container.Bind<IForceFeedbackService>().To<ForceFeedbackService>().AsSingle();
            }
            else
            {
                Container.Bind<IForceFeedbackService>().To<FakeForcefeedbackService>().AsSingle();
            }
        }

        Container.Bind<NetworkSessionManager>().AsSingle().NonLazy();
        Container.Bind<UDPListener>().AsSingle().NonLazy();
    }
}
