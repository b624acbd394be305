/*
 * Contract for setting named variables as objects and reading them back as a requested type.
 */
using System.Collections.Generic;

namespace TellaDor.Services
{
    public interface IContextService
    {
        Dictionary<string, string> OriginalExerciseParameteres { get; }
        T GetVariableValue<T>(string name);
        void SetVariableValue(string name, object value);
    }
}
