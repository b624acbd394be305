/*
 * Enums for environment modifiers, wind intensity levels and wind directions; NONE and FRONT are
 * their types' default values.
 */
namespace TellaDor.Services.EnvironmentService.EnvironmentParams
{
    public enum TModifier
    {
        FOG,
        AQUAPLANING,
        DEGRADEDASPHALT,
        ICYADHERENCE,
        OIL
    }

    public enum TIntensity
    {
        NONE,
        LOW,
        MODERATE,
        HIGH
    }

    public enum TDirection
    {
        FRONT,
        BACK,
        RIGHT,
        LEFT
    }
}
