/*
 * Holds one DustCloudEnvironment created together with the instance.
 */
namespace TellaDor.Services.EnvironmentService
{
    public class EnvironmentComponents : IEnvironmentComponents
    {
        public DustCloudEnvironment DustCloudEnvironment { get; } = new DustCloudEnvironment();
    }
}
