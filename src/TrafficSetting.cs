using System;

[Serializable]
public class TrafficSetting
{
}
