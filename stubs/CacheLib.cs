// Stand-in for the maker's CacheLibrary (not served by any registry): ManagerBase only creates one.
namespace CacheLibrary
{
    public class CacheLib
    {
    }
}
