namespace TellaDor.SimulatorModes
{
    public class SimulatorModes : ISimulatorModes
    {
        public SimulatorModes(Mode mode) => Mode = mode;

        public Mode Mode { get; private set; }

        public bool IsInstructorMode() => Mode == Mode.Instructor;

        public bool IsSimulationMode() => Mode == Mode.Simulation;
    }
}
