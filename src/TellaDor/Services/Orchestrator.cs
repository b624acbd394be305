/*
 * Collects scene initializers and finalizers in subscription order. Init calls each initializer's
 * InitializeInScene and then raises OnLoadComplete, and Dispose calls each finalizer's
 * FinalizeInScene.
 */
using System;
using System.Collections.Generic;

namespace TellaDor.Services
{
    public class Orchestrator : IOrchestrator, IDisposable
    {
        private readonly List<IInitializeInScene> _initializers = new List<IInitializeInScene>();
        private readonly List<IFinalizeInScene> _finalizers = new List<IFinalizeInScene>();

        public event Action OnLoadComplete;

        public void SubscribeInitializeInScene(IInitializeInScene initializer) => _initializers.Add(initializer);

        public void SubscribeFinalizeInScene(IFinalizeInScene finalizer) => _finalizers.Add(finalizer);

        public void Init()
        {
            // The list is never cleared, so a second Init runs every initializer again;
            // subscribing another initializer from inside InitializeInScene makes this foreach
            // throw.
            foreach (IInitializeInScene initializer in _initializers)
            {
                initializer.InitializeInScene();
            }

            if (ObjectUtil.IsNotNull(OnLoadComplete))
            {
                OnLoadComplete();
            }
        }

        public void Dispose()
        {
            foreach (IFinalizeInScene finalizer in _finalizers)
            {
                finalizer.FinalizeInScene();
            }
        }
    }
}
