/*
 * Initializes the injected services as a group. It subscribes to every service's ready and failed
 * events before starting any, so a service that reports ready inside its own GlobalInitialization
 * is still counted. OnInitializationComplete fires once the set of ready services reaches the
 * list's count, while failures are only logged. Dispose disposes every service in list order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace TellaDor.Services
{
    public class GlobalOrchestratorFromList : IDisposable
    {
        [Inject]
        private List<IService> _services;

        /// <summary>
        /// A set, so a service that reports ready twice counts once.
        /// </summary>
        private readonly HashSet<IService> _readyServices = new HashSet<IService>();

        public event Action OnInitializationComplete;

        public void Initialize()
        {
            foreach (IService service in _services)
            {
                service.OnServiceReady += OnServiceReady;
                service.OnServiceFailed += OnServiceFailed;
            }

            foreach (IService service in _services)
            {
                service.GlobalInitialization();
            }
        }

        private void OnServiceReady(IService service)
        {
            _readyServices.Add(service);

            // For example, with three services the event fires on the third distinct ready report;
            // a service that only fails keeps the count short, so the event never fires.
            if (_readyServices.Count == _services.Count && ObjectUtil.IsNotNull(OnInitializationComplete))
            {
                OnInitializationComplete();
            }
        }

        private void OnServiceFailed(IService service, int errorCode, int errorSubCode, string message) => Debug.LogError(service.ServiceName + " failed (" + errorCode + "/" + errorSubCode + "): " + message);

        public void Dispose()
        {
            foreach (IService service in _services)
            {
                service.Dispose();
            }
        }
    }
}
