/*
 * Reads one SYSTEMINFO row of the platform database by system id, through the dao inherited from
 * ManagerBase; the internal constructor keeps creation inside the assembly.
 */
using BrireTo.Order.Model;
using DataProvider;

namespace BrireTo.Order.Manager.Manager_Base
{
    /// <summary>
    /// 平台库(BFAPP)的公共操作
    /// </summary>
    public class BFAPPMananger : ManagerBase
    {
        internal BFAPPMananger(IDataProvider dataProvider)
            : base(dataProvider)
        { }

        /// <summary>
        /// 取系统的数据库用户和口令
        /// </summary>
        /// <param name="id">系统编号</param>
        /// <returns></returns>
        public SYSTEMINFOInfo GetSysteminfo(string id)
        {
            return (SYSTEMINFOInfo)dao.SelectObject(new SYSTEMINFOInfo() { SYSID = id });
        }
    }
}
