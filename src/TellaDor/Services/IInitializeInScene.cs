namespace TellaDor.Services
{
    public interface IInitializeInScene
    {
        void InitializeInScene();
    }
}
