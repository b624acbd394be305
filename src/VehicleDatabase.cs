public class VehicleDatabase
{
    public static class MenuKey
    {
    }
}
