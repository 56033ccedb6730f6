// Stand-in for the maker's LoginServiceLib (not served by any registry): the licence server is not
// rebuilt, and this stand-in always refuses: no licence, and the reason in msg.
using System.Collections.Generic;

namespace LoginServiceLib
{
    public class StoreInfo
    {
        public string storeNo;
        public string storeName;
    }

    public class SystemLicense
    {
        public List<StoreInfo> StoreInfoList = new List<StoreInfo>();
    }

    public static class LoginAuthorise
    {
        public static SystemLicense GetSystemLicense(string sysid, ref string msg, string code)
        {
            msg = "licence server stand-in: no licence for system " + sysid;
            return null;
        }
    }
}
