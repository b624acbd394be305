/*
 * Read-only view of the configuration sections; Configuration adds the setters XmlSerializer needs
 * to fill them.
 */
namespace TellaDor.Configuration
{
    public interface IConfiguration
    {
        ProductModel ProductModel { get; }
        ConfigurationDB<ExerciseParam> OriginalSimParametersDB { get; }
        ConfigurationDB<WebcamConfigParam> WebcamConfigurationDB { get; }
        ConfigurationDB<FoscamConfigParam> FoscamConfigurationDB { get; }
        NetworkConfiguration Network { get; }
    }
}
