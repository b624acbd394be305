// Stand-in for Unity's webcam device access: no camera is present unless the host sets WebCamTexture.devices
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
        }

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }
}
