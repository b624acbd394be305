/*
 * Contract for collecting scene initializers and finalizers, running the initializers on Init and
 * then signalling that loading is complete.
 */
using System;

namespace TellaDor.Services
{
    public interface IOrchestrator
    {
        event Action OnLoadComplete;
        void SubscribeInitializeInScene(IInitializeInScene initializer);
        void SubscribeFinalizeInScene(IFinalizeInScene finalizer);
        void Init();
    }
}
