// Stand-in for Zenject's scene context (its scene is the one loaded after Run), installers and signals
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Zenject
{
    public abstract class MonoInstaller : MonoBehaviour
    {
        public DiContainer Container { get; internal set; }

        public abstract void InstallBindings();
    }

    public class SceneContext : MonoBehaviour
    {
        public readonly List<MonoInstaller> Installers = new List<MonoInstaller>();

        public DiContainer Container { get; private set; }

        public void Run()
        {
            Container = new DiContainer();
            foreach (MonoInstaller installer in Installers)
            {
                installer.Container = Container;
                installer.InstallBindings();
            }
            Container.ResolveNonLazy();
            InjectScene(null, LoadSceneMode.Single);
            SceneManager.sceneLoaded += InjectScene;
        }

        private void InjectScene(string sceneName, LoadSceneMode mode)
        {
            SceneManager.sceneLoaded -= InjectScene;
            foreach (MonoBehaviour behaviour in Engine.Behaviours.Where(behaviour => !DiContainer.Injected.Contains(behaviour)).ToList())
            {
                Container.Inject(behaviour);
            }
        }

        private void OnDestroy()
        {
            SceneManager.sceneLoaded -= InjectScene;
            Container.Dispose();
        }
    }

    public class Signal<TDerived>
    {
        private event Action Fired;

        public void Listen(Action listener) => Fired += listener;

        public void Fire()
        {
            if (Fired != null)
            {
                Fired();
            }
        }
    }
}
