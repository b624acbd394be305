// Stand-in for the Unity player loop; Engine is the stand-in's own API: Tick advances a frame, RegisterScene names the code that builds a scene
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly ConcurrentQueue<Action> Messages = new ConcurrentQueue<Action>();
        internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        public static void RegisterScene(string name, Action build) => Scenes[name] = build;

        public static void Tick(float deltaTime)
        {
            Time.unscaledTime += deltaTime;
            Time.frameCount++;
            Action message;
            while (Messages.TryDequeue(out message))
            {
                message();
            }
            foreach (MonoBehaviour behaviour in Behaviours.ToArray())
            {
                if (behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    if (!behaviour.started)
                    {
                        behaviour.started = true;
                        behaviour.Call("Start");
                    }
                    behaviour.Call("Update");
                }
            }
            foreach (Coroutine coroutine in Coroutines.ToArray())
            {
                coroutine.Step();
            }
        }
    }

    public static class Time
    {
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator _routine;
        private float _waitUntil;
        private int _frame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            _routine = routine;
        }

        internal void Step()
        {
            if (_frame == Time.frameCount || Time.unscaledTime < _waitUntil)
            {
                return;
            }
            _frame = Time.frameCount;
            if (!_routine.MoveNext())
            {
                Engine.Coroutines.Remove(this);
                return;
            }
            WaitForSeconds wait = _routine.Current as WaitForSeconds;
            // Waits count Time.unscaledTime, which only Engine.Tick advances, while Unity's
            // WaitForSeconds waits in scaled game time; any other yielded value, a yielded
            // Coroutine included, just resumes on the next Tick, where Unity waits for that
            // coroutine to finish.
            _waitUntil = wait == null ? 0.0f : Time.unscaledTime + wait.seconds;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static string streamingAssetsPath => System.IO.Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    }

    public class PropertyAttribute : Attribute
    {
    }
}
