// The two maps, where a run is driven.
namespace Example
{
    public static partial class Host
    {
        static void AddMaps()
        {
        }
    }
}
