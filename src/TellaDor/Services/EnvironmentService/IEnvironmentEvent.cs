namespace TellaDor.Services.EnvironmentService
{
    public interface IEnvironmentEvent
    {
    }
}
