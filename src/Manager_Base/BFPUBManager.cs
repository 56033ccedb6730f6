/*
 * Records pending-bill entries in DJZT and change history in INFOCHANGE on the public database
 * provider. Registering a bill first deletes the existing DJZT rows for that message and record
 * number across all stores, then inserts one fresh row. Repeated registration therefore replaces
 * the entry instead of duplicating it. The change log stores the old and new objects as JSON,
 * together with the operator and the current local time.
 */
using System;
using System.Collections.Generic;
using BrireTo.Order.Model;
using DataProvider;
using Newtonsoft.Json;

namespace BrireTo.Order.Manager.Manager_Base
{
    /// <summary>
    /// 公共库(BFPUB)：单据待办状态(DJZT)和单据变更记录(INFOCHANGE)
    /// </summary>
    public class BFPUBManager : ManagerBase
    {
        internal BFPUBManager(IDataProvider dataProvider)
            : base(dataProvider)
        { }

        /// <summary>
        /// 登记消息下的待办单据
        /// </summary>
        public void IncDJZTCount(string MSGID, string JLBH, string DEPTID, string ZT, string FDBH)
        {
            // Reorders the arguments to the seven-argument order, with ZT before DEPTID, and fills
            // CZYGRPID and JYFLID with empty strings.
            IncDJZTCount(MSGID, JLBH, ZT, DEPTID, "", FDBH, "");
        }

        /// <summary>
        /// 登记消息下的待办单据，已登记的则更新
        /// </summary>
        public void IncDJZTCount(string MSGID, string JLBH, string ZT, string DEPTID, string CZYGRPID, string FDBH, string JYFLID)
        {
            // The empty FDBH removes this bill's rows for every store, not only the one being
            // registered.
            DecDJZTCount(MSGID, JLBH, "");
            this.DataProvider.ExecuteNonQuery("insert into DJZT (MSGID,JLBH,ZT,DEPTID,CZYGRPID,FDBH,JYFLID) values (@MSGID,@JLBH,@ZT,@DEPTID,@CZYGRPID,@FDBH,@JYFLID)",
                new Dictionary<string, object>() { { "MSGID", MSGID }, { "JLBH", JLBH }, { "ZT", ZT }, { "DEPTID", DEPTID }, { "CZYGRPID", CZYGRPID }, { "FDBH", FDBH }, { "JYFLID", JYFLID } });
        }

        /// <summary>
        /// 撤销消息下的待办单据；FDBH为空时不分门店
        /// </summary>
        public void DecDJZTCount(string MSGID, string JLBH, string FDBH)
        {
            string sql = "delete from DJZT where MSGID=@MSGID and JLBH=@JLBH";
            // With FDBH null or empty, the filter covers all stores; the FDBH parameter is still
            // sent in both cases.
            if (!string.IsNullOrEmpty(FDBH))
            {
                sql += " and FDBH=@FDBH";
            }
            this.DataProvider.ExecuteNonQuery(sql, new Dictionary<string, object>() { { "MSGID", MSGID }, { "JLBH", JLBH }, { "FDBH", FDBH } });
        }

        /// <summary>
        /// 记录单据的一次变更：变更前后的内容、操作员、消息和处理类型
        /// </summary>
        public void infoChange<T>(string JLBH, string cl_type, T oldInfo, T newInfo, XTCZYInfo CurrentUsr, string MSGID)
        {
            // A null operator stores null person fields instead of throwing; BGSJ takes the local
            // clock time.
            this.DataProvider.ExecuteNonQuery("insert into INFOCHANGE (JLBH,CL_TYPE,MSGID,OLD_VALUE,NEW_VALUE,PERSON_ID,PERSON_NAME,BGSJ) values (@JLBH,@CL_TYPE,@MSGID,@OLD_VALUE,@NEW_VALUE,@PERSON_ID,@PERSON_NAME,@BGSJ)",
                new Dictionary<string, object>() { { "JLBH", JLBH }, { "CL_TYPE", cl_type }, { "MSGID", MSGID },
                    { "OLD_VALUE", JsonConvert.SerializeObject(oldInfo) }, { "NEW_VALUE", JsonConvert.SerializeObject(newInfo) },
                    { "PERSON_ID", CurrentUsr == null ? null : CurrentUsr.PERSON_ID }, { "PERSON_NAME", CurrentUsr == null ? null : CurrentUsr.PERSON_NAME }, { "BGSJ", DateTime.Now } });
        }
    }
}
