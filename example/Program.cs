// The start of the simulator, the instructor panel and replay: does the engine's and Zenject's part (bootstrap object, scene, frames)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using TellaDor.HUD;
using TellaDor.Services;
using TellaDor.SimulatorModes;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using VehicleDynamics;
using Zenject;

/// <summary>
/// Builds a headless run of the simulator, the instructor panel or the replay viewer from
/// command-line arguments, then drives it from a console loop. Start puts the installer and a
/// SceneContext on a bootstrap object, hands BuildScene to Engine.RegisterScene and runs the
/// context. It then applies each key=value argument as an exercise parameter and each other
/// argument as a replay to load. When the orchestrator reports load complete, StartExercise starts
/// the time manager and shows the screen. Main ticks the engine, prints status once a second and,
/// on exit, Dispose destroys every object made through Add.
/// </summary>
public class Program : IDisposable
{
    /// <summary>
    /// Every GameObject made through Add, in creation order, so Dispose can destroy them newest
    /// first.
    /// </summary>
    public readonly List<GameObject> Objects = new List<GameObject>();
    /// <summary>
    /// Chosen from args[0] in Start; it decides what BuildScene builds and what Print reports.
    /// </summary>
    private Mode _mode;

    public SceneContext Context { get; private set; }
    public SMKTimeManager TimeManager { get; private set; }
    public HScreen Screen { get; private set; }
    /// <summary>
    /// Set by Ctrl+C or by the time manager's exercise-completed event; either one ends the loop in
    /// Main.
    /// </summary>
    public bool Completed { get; private set; }

    public static void Main(string[] args)
    {
        Program program = Start(args);
        using (program)
        {
            // Cancelling the event keeps the process alive, so the loop exits normally and the
            // using block still disposes the objects.
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                program.Completed = true;
            };
            // The engine gets the real seconds elapsed since the previous tick rather than a fixed
            // 10 ms, because sleeps overrun; for example, waking at 0.013 after a tick at 0.001
            // passes 0.012.
            Stopwatch clock = Stopwatch.StartNew();
            double last = 0.0;
            double printed = 0.0;
            while (!program.Completed)
            {
                Thread.Sleep(10);
                double now = clock.Elapsed.TotalSeconds;
                Engine.Tick((float)(now - last));
                last = now;
                // printed holds the time of the last status print, so status is written at most
                // once per second.
                if (now - printed >= 1.0)
                {
                    printed = now;
                    program.Print();
                }
            }
        }
        program.Print();
    }

    public static Program Start(string[] args, string configurationFile = null)
    {
        Program program = new Program();
        // "simulator" gives Simulation, "instructor" gives Instructor and any other word gives
        // Replay; args must hold at least one element or indexing throws.
        program._mode = args[0] == "simulator" ? Mode.Simulation : args[0] == "instructor" ? Mode.Instructor : Mode.Replay;
        GameObject bootstrap = program.Add(new GameObject("Bootstrap"));
        TellaDorInstaller installer = bootstrap.AddComponent<TellaDorInstaller>();
        installer.Mode = program._mode;
        // Without an explicit file, the simulator reads Simulator.xml and both other modes read
        // Instructor.xml.
        installer.ConfigurationFile = configurationFile ?? (program._mode == Mode.Simulation ? "Simulator.xml" : "Instructor.xml");
        program.Context = bootstrap.AddComponent<SceneContext>();
        // The installer goes into the context before Run, so its bindings exist when the container
        // is built.
        program.Context.Installers.Add(installer);
        bootstrap.AddComponent<OrchestratorHelper>();
        bootstrap.AddComponent<LoadSimScene>();
        // BuildScene reads Context.Container in instructor mode, so it relies on the container
        // that Run builds.
        Engine.RegisterScene("SimulationScene", program.BuildScene);
        program.Context.Run();

        foreach (string arg in args.Skip(1))
        {
            // The split is at the first '=' only: "a=b=c" stores key "a" with value "b=c", and an
            // argument with no '=' goes to SceneReplayService.Load.
            string[] pair = arg.Split(new[] { '=' }, 2);
            if (pair.Length == 2)
            {
                program.Context.Container.Resolve<IContextService>().OriginalExerciseParameteres[pair[0]] = pair[1];
            }
            else
            {
                program.Context.Container.Resolve<SceneReplayService>().Load(arg);
            }
        }
        // StartExercise runs as a coroutine on the SceneContext only after the orchestrator
        // signals load complete.
        program.Context.Container.Resolve<IOrchestrator>().OnLoadComplete += () => program.Context.StartCoroutine(program.StartExercise());
        return program;
    }

    private GameObject Add(GameObject gameObject)
    {
        Objects.Add(gameObject);
        return gameObject;
    }

    /// <summary>
    /// Replay gets only the replay screen; simulation gets a time manager and localized assets;
    /// instructor gets a time manager, a remote vehicle with Chains and the instructor screen.
    /// </summary>
    private void BuildScene()
    {
        if (_mode == Mode.Replay)
        {
            Screen = HUDPrefabs.ReplayScreen();
            Add(Screen.gameObject);
            return;
        }
        TimeManager = Add(new GameObject("SMKTimeManager")).AddComponent<SMKTimeManager>();
        if (_mode == Mode.Simulation)
        {
            GameObject assets = Add(new GameObject("LocalizedAssets"));
            // Components on an inactive object get Awake only on activation, so the descriptor
            // arrays are filled before it runs.
            assets.SetActive(false);
            LocalizedAssetsByVehicleDescriptor descriptor = assets.AddComponent<LocalizedAssetsByVehicleDescriptor>();
            descriptor.defaultGameObjects.sceneAssets = new[] { Add(new GameObject("DefaultAsset")) };
            // One vehicle entry with id "Car" and its own asset object, alongside the default
            // asset.
            descriptor.vehicleIds = new[] { new LocalizedAssetsByVehicleDescriptor.VehicleId { userVehicleId = "Car", sceneAssetsForVehicle = new[] { Add(new GameObject("CarAsset")) } } };
            assets.SetActive(true);
            return;
        }
        GameObject vehicle = Add(new GameObject("RemoteVehicle"));
        vehicle.AddComponent<Chains>();
        IVehicleService vehicleService = Context.Container.Resolve<IVehicleService>();
        // The vehicle service receives static info with chains available and the remote vehicle
        // wrapping the RemoteVehicle object.
        vehicleService.RemoteStaticInfo = new VehicleStaticInfo { ChainsAvailable = true };
        vehicleService.RemoteMotorVehicle = new MotorVehicle { GraphicVehicle = vehicle };
        Screen = HUDPrefabs.InstructorScreen();
        Add(Screen.gameObject);
    }

    private IEnumerator StartExercise()
    {
        // Waits one frame before starting.
        yield return null;
        // Unity's truthiness check: TimeManager exists only outside replay, and Screen exists only
        // outside simulation.
        if (TimeManager)
        {
            TimeManager.OnExerciseCompleted += () => Completed = true;
            TimeManager.InitializeExercise();
        }
        if (Screen)
        {
            Screen.Show(null);
        }
    }

    public void Print()
    {
        if (TimeManager)
        {
            // The remaining time is left out for an infinite session and rounded to whole seconds
            // otherwise, for example 12.6 becomes 13.
            Console.WriteLine("Session time " + TimeManager.GetFormattedCurrentTime() + (TimeManager.IsInfinite ? string.Empty : ", remaining " + Mathf.RoundToInt(TimeManager.GetTime()) + " s"));
        }
        if (_mode == Mode.Simulation)
        {
            Console.WriteLine("Connections " + NetworkServer.connections.Count + ". Platform: active " + SMK3DOFHandler.Active + ", motion " + string.Join(" ", SMK3DOFHandler.Motion) + ", rumble " + SMK3DOFHandler.RumbleType + "/" + SMK3DOFHandler.RumbleIntensity);
            Console.WriteLine("Babel: active " + SMKBabel.Active + ", lock " + SMKBabel.Locked + ", wheel " + string.Join(" ", SMKBabel.Wheel) + ", road " + string.Join(" ", SMKBabel.Road) + ", signals " + string.Join(" ", BabelInput.Signals));
        }
        if (Screen)
        {
            // One line lists every Text under the screen as "name: text" separated by " | ", and
            // the next lists every Toggle as on or off.
            Console.WriteLine(string.Join(" | ", Screen.GetComponentsInChildren<Text>().Select(text => text.name + ": " + text.text)));
            Console.WriteLine(string.Join(" | ", Screen.GetComponentsInChildren<Toggle>().Select(toggle => toggle.name + (toggle.isOn ? " on" : " off"))));
        }
    }

    /// <summary>
    /// Destroys newest first; the screens' child objects are not in the list and go with their
    /// root.
    /// </summary>
    public void Dispose()
    {
        foreach (GameObject gameObject in Objects.AsEnumerable().Reverse())
        {
            UnityEngine.Object.DestroyImmediate(gameObject, false);
        }
    }
}
