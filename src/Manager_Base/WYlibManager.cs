/*
 * Shared database queries for this module. Each public method builds an SQL string from its
 * arguments and runs it through the inherited DataProvider, then returns the DataTable, one value,
 * or a comma-joined string. Single values are protected with EscapeSql, and comma lists go through
 * SqlInList to become quoted IN lists. The permission lookups share one shape: a special id
 * ("super", "SUPER" or "0", or just "0" in Get_WY_XSDD) skips the permission join, while any other
 * id joins a derived table of allowed ids, and an empty result becomes "-1". The two paged
 * searches run their SQL twice, once in full to count rows into cnt and once through the paged
 * ExecuteTable overload. SavePrintLog is separate: it inserts one print log entity and reports
 * failure through an out message. No state is kept between calls beyond the data provider.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DataProvider;
using BrireTo.Order.Model;
using static BrireTo.Order.Manager.Manager_Base.WYDefine;

namespace BrireTo.Order.Manager.Manager_Base
{
    /// <summary>
    /// 物业板块的公共操作方法
    /// </summary>
    public class WYlibManager : ManagerBase
    {
        /// <summary>
        /// 物业公共方法
        /// </summary>
        /// <param name="dataProvider"></param>
        internal WYlibManager(IDataProvider dataProvider)
            : base(dataProvider)
        { }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Doubling each single quote lets the value sit inside a '...' literal, so O'Neil
            // becomes O''Neil. Null is returned as null, and string concatenation then treats it
            // as empty, which yields ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 将逗号分隔的值列表转为带引号的SQL IN列表
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        private static string SqlInList(string values)
        {
            // Turns a comma list into quoted SQL items. Already-quoted items and bare items give
            // the same output: "a, 'b''c' ,d" becomes 'a','b''c','d'. An empty string yields one
            // empty item, ''. A null list throws, so the callers check for empty first.
            List<string> items = new List<string>();
            foreach (string item in values.Split(','))
            {
                string v = item.Trim();
                // The length check keeps a lone "'" from reaching Substring(1, -1), which would
                // throw. Such an item is escaped as a bare value instead.
                if (v.Length >= 2 && v.StartsWith("'") && v.EndsWith("'"))
                {
                    // Strips the outer quotes and undoes doubled quotes, so "'b''c'" becomes b'c.
                    // EscapeSql below then re-doubles it, so the value is never double-escaped.
                    v = v.Substring(1, v.Length - 2).Replace("''", "'");
                }
                items.Add("'" + EscapeSql(v) + "'");
            }
            return string.Join(",", items);
        }

        /// <summary>
        /// 执行SQL，返回字符集
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public System.Data.DataTable GetSqlData(string sql)
        {
            // The SQL runs exactly as the caller passes it; nothing is escaped here.
            return this.DataProvider.ExecuteTable(sql);
        }
        /// <summary>
        /// 根据配置参数编号得到值
        /// </summary>
        /// <param name="jlbh">配置参数编号 </param>
        /// <returns></returns>
        public string Get_XTCS(string jlbh)
        {
            // A null or empty number returns null without touching the database.
            if (string.IsNullOrEmpty(jlbh))
            {
                return null;
            }
            string SQL = "select CUR_VAL from BFCONFIG where JLBH ='" + EscapeSql(jlbh) + "'";
            System.Data.DataTable dt = this.DataProvider.ExecuteTable(SQL);
            if (dt.Rows.Count > 0)
            {
                // Only the first row is used if several match. A database NULL reads as "" here,
                // because DBNull's ToString is empty, so "" and null mean different cases to the
                // caller.
                return dt.Rows[0][0].ToString();
            }
            else
            {
                return null;
            }
        }

        #region--物业档案查询
        /// <summary>
        /// 得到物业定性
        /// </summary>
        /// <param name="LX"></param>
        /// <returns></returns>
        public DataTable Get_WYDPCX(string LX)
        {
            // "where 1=1" lets each optional filter be appended as " AND ..." without checking
            // whether it is the first condition. An empty LX returns every row.
            string SQL = "select ID,MC from WY_DPSXDEF a where 1=1";
            if (!string.IsNullOrEmpty(LX))
            {
                SQL += " AND LX = '" + EscapeSql(LX) + "'";
            }

            return this.DataProvider.ExecuteTable(SQL);
        }
        /// <summary>
        /// 根据类型获取定位列表  0--摊位  1--临时产地
        /// </summary>
        /// <param name="LX"></param>
        /// <returns></returns>
        public DataTable Get_WYDYLX(string LX)
        {
            // LX may hold several types, for example "0,1" becomes DYLX IN( '0','1').
            string SQL = "select ID,NAME,ZCTJBJ,MJLX,GLLX,DYLX from WY_DYLXDEF a where 1=1";
            if (!string.IsNullOrEmpty(LX))
            {
                SQL += " AND DYLX IN( " + SqlInList(LX) + ")";
            }

            return this.DataProvider.ExecuteTable(SQL);
        }
        /// <summary>
        /// 新增进融资金，根据类型获取定位列表  0--摊位  1--临时产地
        /// </summary>
        /// <param name="LX"></param>
        /// <returns></returns>
        public DataTable Get_WYDYLX_JRZJ(string LX)
        {
            // decode puts a label in the extra TWLX column for DYLX '0' and '1', and '' for any
            // other value. Rows are sorted by DYLX so the types come out grouped.
            string SQL = "select ID,NAME,ZCTJBJ,MJLX,GLLX,DYLX,decode(DYLX,'0','摊位','1','临时产地','') TWLX from WY_DYLXDEF a where 1=1";
            if (!string.IsNullOrEmpty(LX))
            {
                SQL += " AND DYLX  in(" + SqlInList(LX) + ")";
            }
            SQL += " order by DYLX asc";
            return this.DataProvider.ExecuteTable(SQL);
        }
        #endregion

        /// <summary>
        /// 根据合同号或合同代码获取合同信息
        /// </summary>
        /// <param name="hth">合同编号</param>
        /// <returns></returns>
        public System.Data.DataTable Get_HTXX(string hth, string htdm)
        {
            // The inner join on GHDWDM = CODE drops contracts that have no matching WLDW row.
            // HTYXQ_START is selected twice, once under the alias YDJFRQ. If both filters are
            // empty, every joined contract is returned.
            string SQL = " select A.HTH,A.HTDM,A.GHDWDM,E.NAME AS WLDW_NAME,A.HTYXQ_START YDJFRQ,A.HTYXQ_START,A.HTYXQ_END from HT A,WLDW E  where A.GHDWDM = E.CODE";
            if (!string.IsNullOrEmpty(hth))
            {
                SQL = SQL + " and A.HTH= '" + EscapeSql(hth) + "'";
            }
            if (!string.IsNullOrEmpty(htdm))
            {
                SQL = SQL + " and A.HTDM= '" + EscapeSql(htdm) + "'";
            }
            return this.DataProvider.ExecuteTable(SQL);
        }

        /// <summary>
        /// 获取付款方式
        /// </summary>
        /// <returns></returns>
        public DataTable ShowFKFS()
        {
            string SQL = "select CODE,NAME from FKFS order by CODE";
            return this.DataProvider.ExecuteTable(SQL);
        }
        /// <summary>
        /// 根据往来单位CODE获取往来单位余额
        /// </summary>
        /// <param name="shcode"></param>
        /// <returns></returns>
        public string GetWLDWYE(string shcode)
        {
            string SQL = "select WLDWYE from WY_WLDW where CODE='" + EscapeSql(shcode) + "'";
            System.Data.DataTable dtTemp = this.DataProvider.ExecuteTable(SQL);
            // Returns "" unless exactly one row matches, so a missing code and a duplicated code
            // give the same result.
            if (dtTemp.Rows.Count == 1)
            {
                return dtTemp.Rows[0]["WLDWYE"].ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 物业点档案查询--得到编码
        /// </summary>
        /// <param name="wldpid">可空</param>
        /// <returns></returns>
        public DataTable Get_WLDPDEFDM(string wldpid)
        {
            // An empty id returns WLDPDM for every row.
            string SQL = " select WLDPDM from WY_WLDPDEF where 1=1 ";
            if (!string.IsNullOrEmpty(wldpid))
            {
                SQL = SQL + " AND WLDPID = '" + EscapeSql(wldpid) + "'";
            }
            return this.DataProvider.ExecuteTable(SQL);
        }
        /// <summary>
        /// 根据物业点代码得到物业点ID
        /// </summary>
        /// <param name="wldpdm"></param>
        /// <returns></returns>
        public DataTable Get_WLDPID(string wldpdm)
        {
            string SQL = "select WLDPID from WY_WLDPDEF where 1=1";
            if (!string.IsNullOrEmpty(wldpdm))
            {
                SQL = SQL + " and WLDPDM = '" + EscapeSql(wldpdm) + "'";
            }
            // A null or empty code returns every id, ordered by code.
            SQL += " order by WLDPDM";
            return this.DataProvider.ExecuteTable(SQL);
        }

        /// <summary>
        /// 物业点档案查询的一些地方会用到--得到物业点ID
        /// </summary>
        /// <param name="wldpdm">物业点代码</param>
        /// <param name="wldpid">物业点ID</param>
        /// <returns></returns>
        public DataTable Get_WLDPID(string wldpdm, string wldpid)
        {
            string SQL = "select WLDPID from WY_WLDPDEF where 1=1";
            if (!string.IsNullOrEmpty(wldpdm))
            {
                SQL = SQL + " and WLDPDM = '" + EscapeSql(wldpdm) + "'";
            }
            if (!string.IsNullOrEmpty(wldpid))
            {
                // This overload excludes the given id rather than matching it. With code 'A' and
                // id 'X', row (X, A) is left out and row (Y, A) is returned, so the result lists
                // other records that share the code.
                SQL = SQL + " and wldpid<>'" + EscapeSql(wldpid) + "'";
            }
            SQL += " order by WLDPDM";
            return this.DataProvider.ExecuteTable(SQL);
        }
        /// <summary>
        /// 物业点档案查询--得到物业点信息
        /// </summary>
        /// <param name="wldpid">物业点id</param>
        /// <param name="wldpdm">物业点代码</param>
        /// <returns></returns>        
        public DataTable Get_ONEWLDP_JCB(string wldpid, string wldpdm)
        {
            // Same filters as Get_ONEWLDP, but without the GTXS, SXRQ_START and SXRQ_END columns.
            // If both arguments are empty, the whole table is returned.
            string SQL = "select wldpid,wldpdm,wldpmc,xsddid,DEPTID,YZSHDM,jzmj,JSMJ,jymj,RZJ,ZSFS,CX,HX,DPLX,DYLX,ZYZT,STATUS,JYYY,QYRQ,FDBH,PWLDPID,BZ from WY_WLDPDEF where 1=1";
            if (!string.IsNullOrEmpty(wldpdm))
            {
                SQL = SQL + " and WLDPDM = '" + EscapeSql(wldpdm) + "'";
            }
            if (!string.IsNullOrEmpty(wldpid))
            {
                SQL = SQL + " and WLDPID = '" + EscapeSql(wldpid) + "'";
            }
            return this.DataProvider.ExecuteTable(SQL);
        }
        /// <summary>
        /// 物业点档案查询--得到物业点信息
        /// </summary>
        /// <param name="wldpid">物业点id</param>
        /// <param name="wldpdm">物业点代码</param>
        /// <returns></returns>
        public DataTable Get_ONEWLDP(string wldpid, string wldpdm)
        {
            // Both filters are optional and combine with AND. If both are empty, every row comes
            // back with all listed columns.
            string SQL = "select wldpid,wldpdm,wldpmc,xsddid,DEPTID,YZSHDM,jzmj,JSMJ,jymj,RZJ,ZSFS,CX,HX,DPLX,DYLX,ZYZT,STATUS,JYYY,QYRQ,FDBH,PWLDPID,BZ,GTXS,SXRQ_START,SXRQ_END from WY_WLDPDEF where 1=1";
            if (!string.IsNullOrEmpty(wldpdm))
            {
                SQL = SQL + " and WLDPDM = '" + EscapeSql(wldpdm) + "'";
            }
            if (!string.IsNullOrEmpty(wldpid))
            {
                SQL = SQL + " and WLDPID = '" + EscapeSql(wldpid) + "'";
            }
            return this.DataProvider.ExecuteTable(SQL);
        }

        /// <summary>
        /// 物业点档案新增/更新-通过合同号获取物业点信息
        /// </summary>
        /// <param name="hth">合同号</param>
        /// <param name="wldpid">物业点id</param>
        /// <returns></returns>
        public DataTable Get_WLDPByHTH(string hth, string wldpid)
        {
            // The dates come back as yyyy-mm-dd text, and XZJMJ and XWYMJ are empty placeholder
            // columns in the result. Both arguments must be non-null, because their Length is read
            // directly.
            string SQL = " select DISTINCT S.HTH, S.INX, S.SHOPID, S.WLDPID,TO_CHAR(S.KSRQ,'yyyy-mm-dd') KSRQ, TO_CHAR(S.JSRQ,'yyyy-mm-dd') JSRQ, S.ZJMJ, S.WYMJ, '' AS XZJMJ,'' AS XWYMJ,W.WLDPDM,W.WLDPMC from WY_WLDPITEM S, WY_WLDPDEF W where S.WLDPID = W.WLDPID ";
            if (hth.Length > 0)
            {
                SQL = SQL + "and S.HTH = '" + EscapeSql(hth) + "'";
            }
            else
            {
                // An empty contract number adds an always-false condition. The caller gets an
                // empty table with the right columns instead of every item.
                SQL = SQL + "and 1 = 2 ";
            }
            if (wldpid.Length > 0)
            {
                SQL = SQL + " and w.wldpid = '" + EscapeSql(wldpid) + "'";
            }
            return this.DataProvider.ExecuteTable(SQL);
        }

        #region--物业项目对应能源设备查询

        /// <summary>
        /// 物业项目对应能源设备查询--分页、待查询
        /// </summary>
        /// <param name="pageSize">页大小</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="key">能源设备大类代码</param>
        /// <param name="name">能源设备大类名称</param>
        /// <param name="nysbsfxm">能源设备收费项目(搜索用)</param>
        /// <param name="cnt">输出</param>
        /// <returns></returns>
        public DataTable GetNYSBLX(int pageSize, int pageIndex,
            string key, string name, string nysbsfxm, out int cnt)
        {
            string SQL = "select NYJLSBDM,NYJLSBMC,NYSFDJ,B.SFXMMC from WY_NYJLSB A, WY_SFXMDEF B where A.SFXMID=B.SFXMID and 1=1 ";
            // cnt stays 0 when nothing matches.
            cnt = 0;
            if (!string.IsNullOrEmpty(key))
            {
                SQL = SQL + "and A.NYJLSBDM='" + EscapeSql(key) + "'";
            }
            if (!string.IsNullOrEmpty(name))
            {
                SQL = SQL + " AND A.NYJLSBMC LIKE '%" + EscapeSql(name) + "%'";
            }
            if (!string.IsNullOrEmpty(nysbsfxm))
            {
                SQL = SQL + " AND B.SFXMMC like '%" + EscapeSql(nysbsfxm) + "%'";
            }


            // The full query runs once only to count its rows. cnt is therefore the total across
            // all pages, while the second call below returns just the requested page of the same
            // SQL.
            System.Data.DataTable dtTemp = this.DataProvider.ExecuteTable(SQL);
            if (dtTemp.Rows.Count > 0)
            {
                cnt = dtTemp.Rows.Count;
            }
            return this.DataProvider.ExecuteTable(pageSize, pageIndex, SQL, null);
        }
        #endregion

        #region--物业档案-收费项目管理

        /// <summary>
        /// 收费项目管理
        /// </summary>
        /// <param name="addSQL"></param>
        /// <returns></returns>
        public DataTable GetSFXM1(string addSQL)
        {
            string SQL = "select * from WY_SFXMDEF  where 1=1 ";
            if (!string.IsNullOrEmpty(addSQL))
            {
                // addSQL is appended verbatim after "where 1=1 ", so it must begin with its own "
                // and ..." condition and carry any quoting it needs.
                SQL += addSQL;
            }
            SQL += " order by SFXMID";
            return this.DataProvider.ExecuteTable(SQL, null);
        }

        /// <summary>
        /// 收费项目管理--分页、查询
        /// </summary>
        /// <param name="pageSize">页大小</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="sfxmlb">是否类别(0水电费1：租赁 2:物管)</param>
        /// <param name="sfxmdm">收费项目代码</param>
        /// <param name="sfxmmc">收费项目名称</param>
        /// <param name="sfxmqx_Str">收费项目权限</param>
        /// <param name="cnt">输出</param>
        /// <param name="zhlx">账户类型 为空代表获取全部（除现金之外 ）有值代表获取账户类型 xj：现金</param>
        /// <returns></returns>
        public DataTable GetSFXM(int pageSize, int pageIndex,
            string sfxmlb, string sfxmdm, string sfxmmc, string sfxmqx_Str, string zhlx, out int cnt)
        {
            // sfxmdm and sfxmqx_Str both restrict SFXMID. When both are given, only ids in both
            // lists survive.
            string SQL = "select * from WY_SFXMDEF  where 1=1 ";
            cnt = 0;
            if (!string.IsNullOrEmpty(sfxmlb))
            {
                SQL = SQL + " AND SFXMLB = '" + EscapeSql(sfxmlb) + "'";
            }
            if (!string.IsNullOrEmpty(sfxmdm))
            {
                SQL = SQL + " AND SFXMID in (" + SqlInList(sfxmdm) + ") ";
            }
            if (!string.IsNullOrEmpty(sfxmmc))
            {
                SQL = SQL + " AND SFXMMC like '%" + EscapeSql(sfxmmc) + "%'";
            }
            if (!string.IsNullOrEmpty(sfxmqx_Str))
            {
                SQL = SQL + " and SFXMID in(" + SqlInList(sfxmqx_Str) + ")";
            }
            if (!string.IsNullOrEmpty(zhlx))
            {
                // Any non-empty zhlx adds the exclusion of SFXMID 1006, whatever its value.
                SQL += " and SFXMID <>1006";
            }
            // As in GetNYSBLX, the unpaged run only fills cnt with the total row count. The paged
            // call returns the rows.
            System.Data.DataTable dtTemp = this.DataProvider.ExecuteTable(SQL);
            if (dtTemp.Rows.Count > 0)
            {
                cnt = dtTemp.Rows.Count;
            }

            return this.DataProvider.ExecuteTable(pageSize, pageIndex, SQL, null);
        }

        /// <summary>
        /// 操作员条件过来的收费项目列表
        /// </summary>
        /// <param name="person_id"></param>
        /// <returns></returns>
        public DataTable Get_SfxmByCzyqx(string person_id)
        {
            string SQL = " ";
            SQL += " select F.SFXMID,F.SFXMMC,F.SFXMLB ";
            SQL += " from WY_SFXMDEF F ";
            // The derived table X is added here and joined at the matching check below. Both
            // checks must stay identical, or the WHERE clause would name an alias the FROM clause
            // lacks. The comparison is case-sensitive, so "Super" is treated as an ordinary
            // operator.
            if (person_id != "super" && person_id != "SUPER" && person_id != "0")
            {
                SQL += "   ,(" + "select distinct SFXMID from CZYGROUP_SFXMQX S,XTCZYGRP G where S.ID=G.GROUPID and G.PERSON_ID='" + EscapeSql(person_id) + "') X";
            }
            SQL += " where 1=1 ";
            if (person_id != "super" && person_id != "SUPER" && person_id != "0")
            {
                SQL += "   and F.SFXMID=X.SFXMID ";
            }
            SQL += " order by F.SFXMID ";
            return this.DataProvider.ExecuteTable(SQL);
        }

        #endregion


        #region--物业点档案新增/更新-通过往来单位名称得到往来单位编码
        /// <summary>
        /// 物业点档案新增/更新-通过往来单位名称得到往来单位编码
        /// </summary>
        /// <param name="mc">往来单位名称</param>
        /// <returns>往来单位编码</returns>
        public string Get_WLDWID(string mc)
        {
            if (string.IsNullOrEmpty(mc))
            {
                return "";
            }
            // LIKE is used without wildcards, so it matches the exact name, unless mc contains %
            // or _, which EscapeSql leaves active as wildcards.
            string SQL = "select CODE from WLDW where NAME like'" + EscapeSql(mc) + "'";
            try
            {
                // Only the first matching code is returned. When no row matches, Rows[0] throws
                // and the catch returns "", and a database error also ends up as "".
                return this.DataProvider.ExecuteTable(SQL).Rows[0][0].ToString();
            }
            catch
            {
                return "";
            }
        }
        #endregion

        #region 销售大类


        /// <summary>
        /// 取全部的销售大类
        /// </summary>
        /// <returns></returns>
        public System.Data.DataTable Get_WY_XSDD1()
        {
            // Every row in WY_XSDD is returned, sorted by code, with FDMC looked up per row from
            // FDDEF.
            string SQL = "select XSDDID,XSDDDM,XSDDMC,XSDDJC,BJ_MJ,FDBH,(SELECT FDMC FROM FDDEF WHERE FDBH=A.FDBH) FDMC from WY_XSDD A order by XSDDDM ASC ";
            return this.DataProvider.ExecuteTable(SQL);
        }

        /// <summary>
        /// 取指定销售大类信息
        /// </summary>
        /// <param name="xsddid"></param>
        /// <returns></returns>
        public System.Data.DataTable Get_WY_XSDDInfo(string xsddid)
        {
            // XSDDBM_PAR is filled only for 12-character codes. It holds the XSDDBM of the row
            // whose code is the first 9 characters, so "001002003004" looks up "001002003". Other
            // lengths give NULL.
            string SQL = "select XSDDID,XSDDDM,XSDDMC,XSDDJC,BJ_MJ,FDBH,(SELECT FDMC FROM FDDEF WHERE FDBH=A.FDBH) FDMC,XSDDBM,(SELECT XSDDBM FROM WY_XSDD WHERE XSDDDM=SUBSTR(A.XSDDDM,0,9) AND LENGTH(A.XSDDDM)=12) XSDDBM_PAR "
                + " from WY_XSDD A where xsddid='" + EscapeSql(xsddid) + "' order by XSDDDM ASC ";
            return this.DataProvider.ExecuteTable(SQL);
        }

        /// <summary>
        /// 取指定销售大类信息 增加分单信息
        /// </summary>
        /// <param name="xsddid"></param>
        /// <returns></returns>
        public System.Data.DataTable Get_WY_XSDDCYInfo(string xsddid)
        {
            string SQL = "select XSDDID,XSDDDM,XSDDMC,XSDDJC,BJ_MJ,FDBH,(SELECT FDMC FROM FDDEF WHERE FDBH=A.FDBH) FDMC " +
                "  from WY_XSDD A where xsddid='" + EscapeSql(xsddid) + "' order by XSDDDM ASC ";
            return this.DataProvider.ExecuteTable(SQL);
        }

        /// <summary>
        /// 取销售大类信息
        /// </summary>
        /// <param name="person_id"></param>
        /// <returns></returns>
        public System.Data.DataTable Get_WY_XSDD(string person_id)
        {
            string SQL = " ";
            // Only "0" bypasses the permission filter here. "super" goes through the join like any
            // operator id.
            if (person_id != "0")
            {
                SQL += " select DISTINCT X2.XSDDID,X2.XSDDDM,X2.XSDDMC,X2.XSDDJC,X2.BJ_MJ,X2.FDBH,(SELECT FDMC FROM FDDEF WHERE FDBH=X2.FDBH) FDMC ";
                SQL += " from WY_XSDD X1,WY_XSDD X2 ";
                SQL += "     ,(" + "select distinct XSDDID from CZYGROUP_XSDDQX D,XTCZYGRP G where D.ID=G.GROUPID and G.PERSON_ID='" + EscapeSql(person_id) + "') Q ";
                // The self join expands each permitted node to itself and everything under it by
                // code prefix. A permission on "001" returns "001", "001002" and so on, and
                // DISTINCT removes repeats when permitted nodes overlap.
                SQL += " where X1.XSDDID=Q.XSDDID AND( X2.XSDDDM LIKE X1.XSDDDM||'%') ";
                SQL += " order by X2.XSDDDM ASC ";
            }
            else
            {
                SQL += " select XSDDID,XSDDDM,XSDDMC,XSDDJC,BJ_MJ,FDBH,(SELECT FDMC FROM FDDEF WHERE FDBH=A.FDBH) FDMC ";
                SQL += " from WY_XSDD A ";
                SQL += " order by XSDDDM ASC ";

            }
            return this.DataProvider.ExecuteTable(SQL);
        }

        //获取销售大类的有权限小值列表
        public string Get_xsddqxxs(string personid)
        {
            string xxstr = "";
            string SQL = " select d.xsdddm from wy_xsdd d ";
            // Permitted ids come from both the per-operator table and the operator's groups,
            // merged with union.
            if (personid != "super" && personid != "SUPER" && personid != "0")
            {
                SQL += ",(select distinct xsddid from XTCZY_XSDDQX where PERSON_ID='" + EscapeSql(personid) + "'";
                SQL += " union select distinct x.xsddid from xtczygrp p, CZYGROUP_XSDDQX x where person_id='" + EscapeSql(personid) + "' and p.GROUPID=x.id) x ";
            }
            SQL += " where 1=1 ";
            if (personid != "super" && personid != "SUPER" && personid != "0")
            {
                SQL += " AND x.xsddid =d.xsddid ";
            }
            SQL += "  order by d.xsddid";
            System.Data.DataTable dt = this.DataProvider.ExecuteTable(SQL);
            if (dt.Rows.Count > 0)
            {
                // Each digit of levelrule is the width of one code level. GetCodeLengthByLevel
                // turns a level index into a prefix length: 0 gives 2, 1 gives 4, 2 gives 6.
                string levelrule = "22222";
                string code = "";
                int level = 0;

                SQL = " select xsdddm from wy_xsdd where ";
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    code = dt.Rows[i]["xsdddm"].ToString();
                    level = GetLevelByCode(code, levelrule);
                    if (level > 0)
                    {
                        for (int j = 0; j < level; j++)
                        {
                            // For a code whose level is 2, this adds exact matches on its 2- and
                            // 4-character prefixes. These select the ancestors, and the LIKE below
                            // adds the code and its descendants.
                            SQL += " xsdddm='" + EscapeSql(code.Substring(0, GetCodeLengthByLevel(j, levelrule))) + "' or ";
                        }
                    }
                    SQL += " xsdddm like '" + EscapeSql(dt.Rows[i]["xsdddm"].ToString()) + "%' or ";
                }
                // Cuts the trailing "or " left by the loop, so the WHERE clause ends in a complete
                // condition before ORDER BY is added.
                SQL = SQL.Remove(SQL.LastIndexOf("or"));
                SQL += " order by xsdddm";
                dt = this.DataProvider.ExecuteTable(SQL);

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    xxstr = xxstr + dt.Rows[i]["XSDDDM"].ToString() + ",";
                }
                // Drops the trailing comma, so the result reads like "001,001002".
                xxstr = xxstr.Substring(0, xxstr.Length - 1);
            }
            else
            {
                // "-1" is returned instead of an empty string when the operator has no permitted
                // codes.
                xxstr = "-1";
            }

            return xxstr;
        }
        //获取销售大类的有权限顶端值列表
        public string Get_xsddqxdq(string personid)
        {
            string xxstr = "";
            string SQL = " select d.xsdddm from wy_xsdd d ";
            if (personid != "super" && personid != "SUPER" && personid != "0")
            {
                SQL += ",(select distinct xsddid from XTCZY_XSDDQX where PERSON_ID='" + EscapeSql(personid) + "'";
                SQL += " union select distinct x.xsddid from xtczygrp p, CZYGROUP_XSDDQX x where person_id='" + EscapeSql(personid) + "' and p.GROUPID=x.id) x ";
            }
            SQL += " where 1=1 ";
            if (personid != "super" && personid != "SUPER" && personid != "0")
            {
                SQL += " AND x.xsddid =d.xsddid ";
            }
            // Unlike Get_xsddqxxs, this keeps only 3-character codes and does no ancestor or
            // descendant expansion.
            SQL += " AND length(d.xsdddm) = 3";
            SQL += "  order by d.xsdddm";
            System.Data.DataTable dt = this.DataProvider.ExecuteTable(SQL);
            if (dt.Rows.Count > 0)
            {

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    xxstr = xxstr + dt.Rows[i]["XSDDDM"].ToString() + ",";
                }
                xxstr = xxstr.Substring(0, xxstr.Length - 1);
            }
            else
            {
                xxstr = "-1";
            }
            return xxstr;
        }

        //获取指定分单下销售大类的有权限值列表
        public string Get_xsddqx(string fdbh, string xsdddm)
        {
            string xxstr = "";
            // fdbh must be non-null, because Trim is called before the empty check. An empty fdbh
            // or xsdddm returns "-1" without a query.
            if (!string.IsNullOrEmpty(fdbh.Trim()) && !string.IsNullOrEmpty(xsdddm))
            {
                // xsdddm is a comma list. Only the listed codes that belong to this fdbh are
                // returned.
                string SQL = "select * from wy_xsdd where fdbh ='" + EscapeSql(fdbh.Trim()) + "' and xsdddm in(" + SqlInList(xsdddm) + ")";
                System.Data.DataTable dt = this.DataProvider.ExecuteTable(SQL);

                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    xxstr = xxstr + dr["XSDDDM"].ToString() + ",";
                }
            }
            // "-1" when nothing matched; otherwise the trailing comma is removed.
            return xxstr == "" ? "-1" : xxstr.Remove(xxstr.LastIndexOf(','));
        }

        /// <summary>
        /// fdbh is a comma list. Each matching code is cut to its first three characters and made
        /// distinct, so "001002" and "001005" both yield "001".
        /// </summary>
        public string Get_fdxsddqx(string fdbh)
        {
            string xxstr = "";
            if (!string.IsNullOrEmpty(fdbh.Trim()))
            {
                string SQL = "select DISTINCT SUBSTR(XSDDDM, 1, 3) AS XSDDDM from wy_xsdd where fdbh in (" + SqlInList(fdbh) + " )";
                System.Data.DataTable dt = this.DataProvider.ExecuteTable(SQL);

                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    xxstr = xxstr + dr["XSDDDM"].ToString() + ",";
                }
            }
            return xxstr == "" ? "-1" : xxstr.Remove(xxstr.LastIndexOf(','));
        }

        #endregion

        #region 根据分店编号得到销售大类代码
        public string Get_XSDDDMbyFDBH(string fdbhstr)
        {
            string retvalue = "";
            string SQLStr = "";
            SQLStr += " select distinct X1.XSDDDM ";
            SQLStr += " from WY_XSDD X,WY_XSDD X1 ";
            // For each row X in the selected branches, X1 ranges over rows whose code is a prefix
            // of X's code with XSDDJC not above X's. This gives X and its ancestors. An empty
            // fdbhstr removes the branch filter.
            SQLStr += " where X.XSDDDM like X1.XSDDDM||'%' and X1.XSDDJC<=X.XSDDJC ";
            if (!string.IsNullOrEmpty(fdbhstr))
            {
                SQLStr += "   and X.FDBH in (" + SqlInList(fdbhstr) + ") ";
            }
            SQLStr += " order by X1.XSDDDM ";
            System.Data.DataTable dt = this.DataProvider.ExecuteTable(SQLStr);
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0][0].ToString() == "0")
                {
                    retvalue = "0";
                }
                else
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // The values are joined with "','" so the result is ready for an IN
                        // clause. For "001" and "001002" the loop gives 001','001002',' ; removing
                        // the last three characters and wrapping in quotes gives '001','001002'.
                        retvalue = retvalue + dt.Rows[i]["XSDDDM"].ToString() + "','";
                    }
                    retvalue = retvalue.Substring(0, retvalue.Length - 3);
                }
            }
            else
            {
                // No rows gives '-1' after wrapping, and a first code of "0" gives '0'.
                retvalue = "-1";
            }

            return "'" + retvalue + "'";
        }
        #endregion

        #region 部门

        /// <summary>
        /// 根据部门号得到部门内码 如果部门编码不存在则返回-1
        /// </summary>
        /// <param name="bmdm"></param>
        /// <returns></returns>
        public int BM_DEPTID(string bmdm)
        {
            string SQL = "SELECT DEPTID From BM where BMDM='" + EscapeSql(bmdm) + "'";
            System.Data.DataTable dt = this.DataProvider.ExecuteTable(SQL);
            if (dt.Rows.Count > 0)
            {
                // Returns the first match. A NULL DEPTID would make Convert.ToInt32 throw rather
                // than return -1.
                return Convert.ToInt32(dt.Rows[0][0]);
            }
            return -1;

        }



        //获取部门的有权限值列表
        public string Get_bmqxxs(string personid, BMLX bmlx)
        {
            string bmstr = "";
            string dept_type = "";
            string SQL = "";
            SQL += " select M.DEPTID,M.BMDM ";
            SQL += " from BM M  ";
            if (personid != "super" && personid != "SUPER" && personid != "0")
            {
                SQL += "   ,(select distinct M2.DEPTID ";
                SQL += "       from XTCZY_BMQX X,BM M1,BM M2 ";
                SQL += "      where X.PERSON_ID='" + EscapeSql(personid) + "' and M1.DEPTID=X.DEPTID ";
                // M2 is any department whose code is a prefix of a granted code or starts with it.
                // A grant on "0102" therefore admits "01", "0102" and "010203".
                SQL += "        and (M1.BMDM like M2.BMDM||'%' or M2.BMDM like M1.BMDM||'%') ";
                SQL += "     union ";
                SQL += "     select distinct M2.DEPTID ";
                SQL += "       from CZYGROUP_BMQX C,XTCZYGRP G,BM M1,BM M2 ";
                SQL += "      where G.PERSON_ID='" + EscapeSql(personid) + "' and M1.DEPTID=C.DEPTID and C.ID=G.GROUPID ";
                SQL += "        and (M1.BMDM like M2.BMDM||'%' or M2.BMDM like M1.BMDM||'%') ";
                SQL += "   ) X ";
            }
            SQL += " where M.BMDM is not null";
            // QTBM maps to type 0 and GZXS to type 1. NULL, and any other value, leaves dept_type
            // empty, so no type filter is added.
            switch (bmlx)
            {
                case BMLX.QTBM: dept_type = "0"; break;
                case BMLX.GZXS: dept_type = "1"; break;
                case BMLX.NULL: dept_type = ""; break;
            }

            if (!string.IsNullOrEmpty(dept_type))
            {
                // Departments with a NULL DEPT_TYPE pass whichever type is requested.
                SQL += "   and (M.DEPT_TYPE =" + dept_type + "  or M.DEPT_TYPE is null ) ";
            }

            if (personid != "super" && personid != "SUPER" && personid != "0")
            {
                SQL += "   and M.DEPTID=X.DEPTID ";
            }
            SQL += " order by M.BMDM ";
            System.Data.DataTable dt = this.DataProvider.ExecuteTable(SQL);
            if (dt.Rows.Count > 0)
            {
                // Column 0 here is DEPTID, so a first department with DEPTID "0" returns "0"
                // alone.
                if (dt.Rows[0][0].ToString() == "0")
                {
                    bmstr = "0";
                }
                else
                {
                    string levelrule = "22222";
                    string code = "";
                    int level = 0;

                    SQL = " select distinct bmdm from bm where ";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        code = dt.Rows[i]["BMDM"].ToString();
                        level = GetLevelByCode(code, levelrule);
                        if (level > 0)
                        {
                            for (int j = 0; j < level; j++)
                            {
                                SQL += " bmdm='" + code.Substring(0, GetCodeLengthByLevel(j, levelrule)) + "' or ";
                            }
                        }
                        SQL += " bmdm like '" + code + "%' or ";
                    }
                    SQL = SQL.Remove(SQL.LastIndexOf("or"));
                    SQL += " order by bmdm";

                    // The returned list is the BMDM column of the first query, in BMDM order,
                    // joined with commas.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        bmstr = bmstr + dt.Rows[i]["BMDM"].ToString() + ",";
                    }
                    bmstr = bmstr.Substring(0, bmstr.Length - 1);
                }
            }
            else
            {
                bmstr = "-1";
            }
            return bmstr;
        }

        /// <summary>
        /// 获取部门管理区域
        /// </summary>
        /// <param name="shdm">商户(收入有权限)</param>
        /// <returns></returns>
        public string Get_zlspbmqxxs(string shdm)
        {
            string bmstr = "";
            string SQL = "";
            SQL += " select M.DEPTID,M.BMDM from BM M  ";
            if (shdm != "super" && shdm != "SUPER" && shdm != "0")
            {
                // X holds the department codes of shop items under contracts whose GHDWDM is shdm.
                SQL += " ,(select  C.BMDM from WY_SHOPITEM A, HT B, BM C where A.HTH = B.HTH AND B.GHDWDM = '" + EscapeSql(shdm) + "' and C.DEPTID = A.DEPTID)" + " X ";
            }
            SQL += " where M.BMDM is not null";
            if (shdm != "super" && shdm != "SUPER" && shdm != "0")
            {
                // This keeps each department whose code is a prefix of a shop department's code,
                // giving that department and its ancestors. There is no DISTINCT, so a code can
                // repeat when several shop items match.
                SQL += "  and X.BMDM like M.BMDM||'%' ";
            }            
            SQL += " order by M.BMDM ";
            System.Data.DataTable dt = this.DataProvider.ExecuteTable(SQL);
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0][0].ToString() == "0")
                {
                    bmstr = "0";
                }
                else
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        bmstr = bmstr + dt.Rows[i]["BMDM"].ToString() + ",";
                    }
                    bmstr = bmstr.Substring(0, bmstr.Length - 1);
                }
            }
            else
            {
                bmstr = "-1";
            }
            return bmstr;
        }


        public string Get_zlspflqxxs(string shdm)
        {
            string flstr = "";
            string SQL = " select A.SPFLID,A.SPFL from SPFL A  where A.SPFL is not null";
            if (shdm != "super" && shdm != "SUPER" && shdm != "0")
            {
                // EXISTS keeps each SPFL whose code is a prefix of a contract's HT_SPFL for this
                // merchant. The result is those classifications and their ancestors, each listed
                // once.
                SQL += "  and   EXISTS (SELECT   1 FROM  HT_SPFL H,HT B WHERE B.HTH=H.HTH AND  H.SPFL LIKE A.SPFL||'%' AND B.GHDWDM='" + EscapeSql(shdm) + "') ";
            }
            SQL += " order by A.SPFL ";
            System.Data.DataTable dt = this.DataProvider.ExecuteTable(SQL);
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    flstr = flstr + dt.Rows[i]["SPFL"].ToString() + ",";
                }
                flstr = flstr.Substring(0, flstr.Length - 1);
            }
            else
            {
                flstr = "-1";
            }
            return flstr;
        }


        /// <summary>
        /// Sums the first level+1 digits of levelrule. With "22222", level 0 gives 2 and level 2
        /// gives 6. A level at or past the rule's length throws.
        /// </summary>
        private int GetCodeLengthByLevel(int level, string levelrule)
        {
            int codelength = 0;
            for (int i = 0; i <= level; i++)
            {
                codelength += int.Parse(levelrule[i].ToString());
            }
            return codelength;
        }

        #endregion

        #region 根据分店编号得到部门代码
        public string Get_BMDMbyFDBH(string fdbhstr)
        {
            string retvalue = "";
            string SQLStr = "";
            SQLStr += " select distinct B1.BMDM ";
            SQLStr += " from BM B,BM B1 ";
            // Same pattern as Get_XSDDDMbyFDBH, using BMJB for the level. It returns the
            // departments of the given branches plus their ancestors, as a quoted list such as
            // '01','0102'.
            SQLStr += " where B.BMDM like B1.BMDM||'%' and B1.BMJB<=B.BMJB ";
            if (!string.IsNullOrEmpty(fdbhstr))
            {
                SQLStr += "   and B.FDBH in (" + SqlInList(fdbhstr) + ") ";
            }
            SQLStr += " order by B1.BMDM ";
            System.Data.DataTable dt = this.DataProvider.ExecuteTable(SQLStr);
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0][0].ToString() == "0")
                {
                    retvalue = "0";
                }
                else
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        retvalue = retvalue + dt.Rows[i]["BMDM"].ToString() + "','";
                    }
                    retvalue = retvalue.Substring(0, retvalue.Length - 3);
                }
            }
            else
            {
                retvalue = "-1";
            }

            return "'" + retvalue + "'";
        }
        #endregion


        /// <summary>
        /// 保存打印记录日志表
        /// </summary>
        /// <param name="printLogInfo">打印记录日志实体</param>
        /// <param name="rMsg">输出消息</param>
        /// <returns>为true表示成功，false表示失败</returns>
        public bool SavePrintLog(PRINT_LOGInfo printLogInfo, out string rMsg)
        {
            // rMsg stays "" on success.
            rMsg = "";
            try
            {
                dao.Insert(printLogInfo);
                return true;
            }
            catch (Exception ex)
            {
                // On any exception the message goes back to the caller in rMsg, the exception is
                // passed to bfLog.Error, and the method returns false instead of rethrowing.
                rMsg = ex.Message;
                bfLog.Error("保存打印记录", ex);
                return false;
            }
        }
    }
}
