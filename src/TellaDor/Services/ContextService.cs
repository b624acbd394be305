/*
 * Shared key-value store: typed variables by name, plus the exercise parameters that Program fills
 * from its arguments.
 */
using System.Collections.Generic;

namespace TellaDor.Services
{
    public class ContextService : IContextService
    {
        private readonly Dictionary<string, object> _variables = new Dictionary<string, object>();

        public Dictionary<string, string> OriginalExerciseParameteres { get; } = new Dictionary<string, string>();

        public T GetVariableValue<T>(string name)
        {
            object value;
            // A missing name gives default(T); a stored value of another type throws
            // InvalidCastException, and a stored null read as a value type throws
            // NullReferenceException.
            return _variables.TryGetValue(name, out value) ? (T)value : default(T);
        }

        public void SetVariableValue(string name, object value) => _variables[name] = value;
    }
}
