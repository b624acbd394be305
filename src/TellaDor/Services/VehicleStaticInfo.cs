namespace TellaDor.Services
{
    public class VehicleStaticInfo
    {
        public bool ChainsAvailable;

        public bool HasChainsAvailable() => ChainsAvailable;
    }
}
