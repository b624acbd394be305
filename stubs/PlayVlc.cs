// Stand-in for the VLC player component that shows the Foscam camera's RTSP stream: keeps the url it plays
using UnityEngine;

public class PlayVlc : MonoBehaviour
{
    public string Url { get; private set; }

    public void PlayFoscam(string url) => Url = url;

    public void StopFoscam() => Url = null;
}
