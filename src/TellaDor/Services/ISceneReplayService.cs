/*
 * Contract exposing the header of the replay currently held, read-only.
 */
namespace TellaDor.Services
{
    public interface ISceneReplayService
    {
        ReplayHeader CurrentReplayHeader { get; }
    }
}
