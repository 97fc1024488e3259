// The vehicle_garage scene.
namespace Example
{
    public static partial class Host
    {
        static void AddGarage()
        {
        }
    }
}
