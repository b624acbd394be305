namespace TellaDor.Services
{
    public class VehicleService : IVehicleService
    {
        public VehicleStaticInfo RemoteStaticInfo { get; set; }
        public MotorVehicle RemoteMotorVehicle { get; set; }
    }
}
