/*
 * Exposes the dust cloud event source.
 */
namespace TellaDor.Services.EnvironmentService
{
    public interface IEnvironmentComponents
    {
        DustCloudEnvironment DustCloudEnvironment { get; }
    }
}
