// Stand-in for the Babel board's input/output library: keeps the signals, module parameters and configuration it was sent while Connected
using System.Collections.Generic;

public enum BabelSignal
{
    WheelVibration,
    GearVibration,
    BrakeVibration,
    ClutchVibration,
    RPMVibration,
    GearLock
}

public static class BabelInput
{
    public static bool Connected = true;
    public static readonly Dictionary<BabelSignal, float> Signals = new Dictionary<BabelSignal, float>();
    public static readonly Dictionary<int, int> ModuleParameters = new Dictionary<int, int>();
    public static string Config;

    public static bool InitBabel() => Connected;

    public static bool Exists() => Connected;

    public static void SetButtonValue(BabelSignal signal, float value)
    {
        if (Connected)
        {
            Signals[signal] = value;
        }
    }

    public static bool SetModuleParameter(int paramIndex, int paramValue)
    {
        if (Connected)
        {
            ModuleParameters[paramIndex] = paramValue;
        }
        return Connected;
    }

    public static bool ReloadBabelConfig(string babelConfigName)
    {
        if (Connected)
        {
            Config = babelConfigName;
        }
        return Connected;
    }
}
