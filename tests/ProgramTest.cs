using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using TellaDor.Services;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class ProgramTest : IDisposable
{
    protected static readonly string[] Simulator = { "simulator", "SESSION_TIME=600", "SCENARIO=CITY" };
    protected static readonly string[] Instructor = { "instructor", "SESSION_TIME=600", "SCENARIO=CITY" };
    private readonly List<Program> _programs = new List<Program>();

    protected ProgramTest()
    {
        SMK3DOFHandler.Connected = true;
        BabelInput.Connected = true;
        WebCamTexture.devices = new WebCamDevice[0];
    }

    protected Program Launch(string[] args, string configurationFile = null)
    {
        Program program = Program.Start(args, configurationFile);
        _programs.Add(program);
        return program;
    }

    protected Program Start(params string[] args) => Started(Launch(args));

    protected static Program Started(Program program)
    {
        bool loaded = false;
        Resolve<IOrchestrator>(program).OnLoadComplete += () => loaded = true;
        Until(() => loaded);
        Frames(2);
        return program;
    }

    protected static T Resolve<T>(Program program) => program.Context.Container.Resolve<T>();

    protected static void Until(Func<bool> condition, float deltaTime = 0.05f)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(clock.Elapsed.TotalSeconds < 10.0, "timed out");
            Frames(1, deltaTime);
            Thread.Sleep(1);
        }
    }

    protected static void Frames(int count, float deltaTime = 0.05f)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Tick(deltaTime);
        }
    }

    protected static string Configuration(string file, string text, string replacement)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, File.ReadAllText(Path.Combine(Application.streamingAssetsPath, file)).Replace(text, replacement));
        return path;
    }

    protected static T Panel<T>(Program program) => program.Screen.GetComponentsInChildren<T>(true).Single();

    public void Dispose()
    {
        foreach (Program program in _programs)
        {
            program.Dispose();
        }
    }
}
