/// <summary>
/// Linear rescaling, for example Scale(5, 0, 10, 0, 100) gives 50; equal min and max divide by
/// zero.
/// </summary>
public static class MathUtils
{
    public static float Scale(float value, float min, float max, float newMin, float newMax) => newMin + (value - min) * (newMax - newMin) / (max - min);
}
