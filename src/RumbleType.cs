/// <summary>
/// Fixed set of four rumble kinds carrying 0 to 3; the private constructor allows no other
/// instances, so comparison by reference works.
/// </summary>
public class RumbleType
{
    public static readonly RumbleType SmoothTerrain = new RumbleType(0);
    public static readonly RumbleType RoughTerrain = new RumbleType(1);
    public static readonly RumbleType StallEffect = new RumbleType(2);
    public static readonly RumbleType IgnitionEffect = new RumbleType(3);

    private RumbleType(int value) => Value = value;

    public int Value { get; private set; }
}
