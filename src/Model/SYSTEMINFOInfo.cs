/*
 * Maps one SYSTEMINFO row keyed by SYSID; BFAPPMananger fetches it by that key.
 */
using DataProvider;

namespace BrireTo.Order.Model
{
    /// <summary>
    /// 系统信息：各系统的数据库用户和口令
    /// </summary>
    [ModelDescription(TableName = "SYSTEMINFO")]
    public class SYSTEMINFOInfo
    {
        [PrimaryKey]
        public string SYSID { get; set; }
        public string MC { get; set; }
        public string PWD { get; set; }
    }
}
