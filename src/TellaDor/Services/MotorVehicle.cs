using UnityEngine;

namespace TellaDor.Services
{
    public class MotorVehicle
    {
        public GameObject GraphicVehicle;
    }
}
