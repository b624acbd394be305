/*
 * Stores one telemetry value as an object per TelemetryId; a later SetValue replaces the earlier
 * value.
 */
using System.Collections.Generic;
using TellaDor.Services.Telemetry;

namespace TellaDor.Services
{
    public class TelemetryService : ITelemetryService
    {
        private readonly Dictionary<TelemetryId, object> _values = new Dictionary<TelemetryId, object>();

        public bool TryGetValue<T>(TelemetryId id, out T value)
        {
            object stored;
            // A value of another type counts as absent: storing an int and asking for a float
            // gives false and 0, and a stored null gives false.
            bool found = _values.TryGetValue(id, out stored) && stored is T;
            value = found ? (T)stored : default(T);
            return found;
        }

        public void SetValue(TelemetryId id, object value) => _values[id] = value;
    }
}
