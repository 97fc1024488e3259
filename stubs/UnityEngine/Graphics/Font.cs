// Engine stand-in: a font asset, only passed around by reference.
namespace UnityEngine
{
    public class Font : Object { }
}
