namespace TellaDor.Services
{
    public interface IFinalizeInScene
    {
        void FinalizeInScene();
    }
}
