// Stand-in for the SMK 3-DOF motion platform driver: keeps what it was sent; Connected false makes the platform not answer
public static class SMK3DOFHandler
{
    public static bool Connected = true;
    public static bool Active;
    public static float[] Motion = new float[5];
    public static int RumbleType = -1;
    public static float RumbleIntensity;

    public static int Start3DOF() => Connected ? 1 : 0;

    public static void SendCommand3DOF(int command, int value) => Active = Connected && command == 1;

    public static float GetStatus3DOF(int index) => Active ? 1.0f : 0.0f;

    public static void UpdateMotion3DOF(float roll, float pitch, float x, float y, float z) => Motion = new[] { roll, pitch, x, y, z };

    public static void PlayRumble3DOF(int type, float intensity)
    {
        RumbleType = type;
        RumbleIntensity = intensity;
    }

    public static void StopRumble3DOF()
    {
        RumbleType = -1;
        RumbleIntensity = 0.0f;
    }

    public static void Close3DOF() => Active = false;
}
