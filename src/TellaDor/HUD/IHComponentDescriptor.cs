namespace TellaDor.HUD
{
    public interface IHComponentDescriptor
    {
    }
}
