/*
 * Contract for a telemetry store keyed by TelemetryId and read back through a typed try-get.
 */
using TellaDor.Services.Telemetry;

namespace TellaDor.Services
{
    public interface ITelemetryService
    {
        bool TryGetValue<T>(TelemetryId id, out T value);
        void SetValue(TelemetryId id, object value);
    }
}
