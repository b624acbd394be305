/*
 * Simulator modes, and a contract for reading the current mode and checking for instructor or
 * simulation mode.
 */
namespace TellaDor.SimulatorModes
{
    public enum Mode
    {
        Simulation,
        Instructor,
        Replay
    }

    public interface ISimulatorModes
    {
        Mode Mode { get; }
        bool IsInstructorMode();
        bool IsSimulationMode();
    }
}
