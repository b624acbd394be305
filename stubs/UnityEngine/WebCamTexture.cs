// Stand-in for Unity's webcam device access: no camera is present unless the host sets WebCamTexture.devices
using System;
using System.Linq;

namespace UnityEngine
{
    public struct WebCamDevice
    {
        public string name;
    }

    public class WebCamTexture : Texture
    {
        public static WebCamDevice[] devices = new WebCamDevice[0];

        public WebCamTexture(string deviceName)
        {
            if (!devices.Any(device => string.IsNullOrEmpty(deviceName) || device.name == deviceName))
            {
                throw new InvalidOperationException("No webcam device " + deviceName);
            }
        }

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }
}
