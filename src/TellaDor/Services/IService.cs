/*
 * Contract for a disposable, named service with a ready flag and a global initialization step.
 * That step reports success through OnServiceReady, or failure with an error code, a sub-code and
 * a message.
 */
using System;

namespace TellaDor.Services
{
    public delegate void ServiceReady(IService service);

    public delegate void ServiceInitializationFailed(IService service, int errorCode, int errorSubCode, string message);

    public interface IService : IDisposable
    {
        string ServiceName { get; }
        bool IsServiceReady { get; }
        void GlobalInitialization();
        event ServiceReady OnServiceReady;
        event ServiceInitializationFailed OnServiceFailed;
    }
}
