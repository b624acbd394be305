/*
 * Contract holding the remote vehicle's static info and its motor vehicle, both settable.
 */
namespace TellaDor.Services
{
    public interface IVehicleService
    {
        VehicleStaticInfo RemoteStaticInfo { get; set; }
        MotorVehicle RemoteMotorVehicle { get; set; }
    }
}
