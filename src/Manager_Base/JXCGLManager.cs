/*
 * Reads and updates records in an Oracle database by building SQL text and running it through the
 * DataProvider inherited from WYlibManager. SqlText and SqlLiteral escape and quote string values
 * before they are spliced into statements. Table and column names passed in by callers are
 * inserted as given. The IsSubtmit methods check a record's status, and the Update*Status methods
 * write spzt, status and operator fields. The Get_* methods return DataTables for lookups, per-SKT
 * totals for today, and comparisons of summed XSJE and XSBS between two JZRQ dates. Nothing is
 * held between calls except the provider, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using DataProvider;
using BaseUtilsNew;

using BrireTo.Order.Model;
namespace BrireTo.Order.Manager.Manager_Base
{
    /// <summary>
    /// 门店进销存管理类
    /// </summary>
    public class JXCGLManager : WYlibManager
    {
        /// <summary>
        /// Internal, so only code in the same assembly can create it. The provider is handed to the
        /// WYlibManager base, and every method below sends its SQL through that DataProvider.
        /// </summary>
        internal JXCGLManager(IDataProvider dataProvider)
            : base(dataProvider)
        {

        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(object value)
        {
            // Doubles each single quote so the value can sit inside a SQL string literal: a'b
            // becomes a''b. A null input gives null, and a non-string value is converted with
            // ToString first.
            return value == null ? null : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// 生成带单引号的SQL字符串常量
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlLiteral(object value)
        {
            // Wraps the escaped text in quotes, so 12'3 becomes '12''3'. A null value gives ''
            // because concatenating a null string adds nothing. Oracle reads that empty literal as
            // NULL, so an equality test against it matches no row.
            return "'" + SqlText(value) + "'";
        }

        /// <summary>
        /// 判断单据是否已提交，如采购订单、入库单、退货单、账号盘点单
        /// </summary>
        /// <param name="tblname"></param>
        /// <param name="jlbh"></param>
        /// <param name="primary"></param>
        /// <returns></returns>
        public bool IsSubtmit(string tblname, string jlbh, string primary)
        {
            // Starts as true and is set to false only when the lookup finds nothing. The method
            // therefore answers whether a row with this key has status 0 or 1.
            bool result = true;

            // tblname and primary are placed in the statement verbatim, so they must be real table
            // and column names; only jlbh is quoted as a value. Example: tblname T, primary JLBH
            // and jlbh 100 give select 1 from T where status in(0,1) and JLBH='100'.
            string sql0 = "select 1 from " + tblname + " where status in(0,1) ";

            DataTable djRst = this.DataProvider.ExecuteTable(sql0 + " and " + primary + "=" + SqlLiteral(jlbh));
            // A null table and an empty table both count as not found. Any number of matching
            // rows, duplicates included, gives true.
            if (djRst == null || djRst.Rows.Count == 0)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// 判断待配送任务是否已提交
        /// </summary>
        /// <param name="tblname"></param>
        /// <param name="jlbh"></param>
        /// <param name="primary"></param>
        /// <returns></returns>
        public bool IsSubtmit_WLDP(string tblname, string jlbh, string primary)
        {
            // Same check as IsSubtmit, but status 4 takes the place of status 1 in the accepted
            // set.
            bool result = true;

            // Only statuses 0 and 4 count here, so a row with status 1 or 3 returns false.
            string sql0 = "select 1 from " + tblname + " where status in(0,4) ";

            DataTable djRst = this.DataProvider.ExecuteTable(sql0 + " and " + primary + "=" + SqlLiteral(jlbh));
            if (djRst == null || djRst.Rows.Count == 0)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// 判断单据是否已提交_调拨/报溢/报损类型单据，如调拨申请、退货单、退货通知单、调整单
        /// </summary>
        /// <param name="tblname"></param>
        /// <param name="jlbh"></param>
        /// <param name="primary"></param>
        /// <returns></returns>
        public bool IsSubtmit_DPHBJL(string tblname, string jlbh, string primary)
        {
            // Same check as IsSubtmit, but the accepted set is status 0 or 3.
            bool result = true;

            string sql0 = "select 1 from " + tblname + " where status in(0,3) ";

            DataTable djRst = this.DataProvider.ExecuteTable(sql0 + " and " + primary + "=" + SqlLiteral(jlbh));
            if (djRst == null || djRst.Rows.Count == 0)
            {
                result = false;
            }

            return result;
        }

        #region 更新单据
        /// <summary>
        /// 更新单据状态
        /// </summary>
        /// <param name="tblname"></param>
        /// <param name="jlbh"></param>
        /// <param name="status">单据状态 工作state 003</param>
        /// <param name="djspzt">单据审批状态 标准库state</param>
        public void UpdateDJStatus(string tblname, string jlbh, string status, string djspzt, XTCZYInfo CurrentUsr)
        {
            //状态
            string sqlUp = "update " + tblname + " set spzt=" + SqlLiteral(djspzt);

            //采购订单中经办人,在申请人时，用字段BZ0作为备注，故直接提交的单据则需要写入经办人
            if (CurrentUsr != null)
                sqlUp += ",zxr=" + CurrentUsr.PERSON_ID
                    + ",zxrmc='" + SqlText(CurrentUsr.PERSON_NAME) + "'"
                    + ",zxrq=sysdate";

            // A null or empty status leaves the status column untouched, so the call can change
            // only spzt. Example: djspzt 2, status null and user null give update T set spzt='2'
            // where jlbh='X'.
            if (!string.IsNullOrEmpty(status))
                sqlUp += ",status=" + SqlLiteral(status);

            // The key column is fixed as jlbh. tblname must therefore name a table that has jlbh
            // and spzt, plus zxr, zxrmc and zxrq when a user is passed.
            sqlUp += " where jlbh=" + SqlLiteral(jlbh);

            // Runs without parameters and updates every row that matches. Whatever ExecuteNonQuery
            // returns is discarded, so a jlbh that matches nothing goes unnoticed.
            this.DataProvider.ExecuteNonQuery(sqlUp, null);
        }


        /// <summary>
        /// 更新单据状态  不记录创建人
        /// </summary>
        /// <param name="tblname"></param>
        /// <param name="jlbh"></param>
        /// <param name="status"></param>
        /// <param name="djspzt"></param>
        /// <param name="CurrentUsr"></param>
        public void UpdateDJStatus_BRSM(string tblname, string jlbh, string status, string djspzt, XTCZYInfo CurrentUsr)
        {
            //状态
            string sqlUp = "update " + tblname + " set spzt=" + SqlLiteral(djspzt);

            //采购订单中经办人,在申请人时，用字段BZ0作为备注，故直接提交的单据则需要写入经办人
            if (CurrentUsr != null)
                sqlUp += ",shr=" + CurrentUsr.PERSON_ID
                    + ",shrmc='" + SqlText(CurrentUsr.PERSON_NAME) + "',shsj=sysdate ";

            // As in UpdateDJStatus, status is written only when it is non-empty, while spzt is
            // written on every call.
            if (!string.IsNullOrEmpty(status))
                sqlUp += ",status=" + SqlLiteral(status);

            // The user fields here are shr, shrmc and shsj rather than the zxr columns, so tblname
            // must have those columns.
            sqlUp += " where jlbh=" + SqlLiteral(jlbh);

            // The affected-row count is not read back.
            this.DataProvider.ExecuteNonQuery(sqlUp, null);
        }


        /// <summary>
        /// 更新合同单据
        /// </summary>
        /// <param name="jlbh"></param>
        /// <param name="status"></param>
        /// <param name="djspzt"></param>
        /// <param name="CurrentUsr"></param>
        public void UpdateHTStatus(string jlbh, string status, string djspzt, XTCZYInfo CurrentUsr)
        {
            //状态
            string sqlUp = "update ht set spzt=" + SqlLiteral(djspzt);

            //采购订单中经办人,在申请人时，用字段BZ0作为备注，故直接提交的单据则需要写入经办人
            if (CurrentUsr != null)
                sqlUp += ",shr=" + CurrentUsr.PERSON_ID
                    + ",shrmc='" + SqlText(CurrentUsr.PERSON_NAME) + "',shsj=sysdate ";

            // status is added only when non-empty; spzt and the reviewer fields follow the same
            // rules as UpdateDJStatus_BRSM.
            if (!string.IsNullOrEmpty(status))
                sqlUp += ",status=" + SqlLiteral(status);

            // The ht table is keyed by hth, and the jlbh argument supplies that value.
            sqlUp += " where hth=" + SqlLiteral(jlbh);

            // Any result of the update is discarded.
            this.DataProvider.ExecuteNonQuery(sqlUp, null);
        }

        /// <summary>
        /// 更新DPKYD单据
        /// </summary>
        /// <param name="jlbh"></param>
        /// <param name="status"></param>
        /// <param name="djspzt"></param>
        /// <param name="CurrentUsr"></param>
        public void UpdateDPKYDStatus(string jlbh, string status, string djspzt, XTCZYInfo CurrentUsr)
        {
            //状态
            string sqlUp = "update WY_DPKYD set spzt=" + SqlLiteral(djspzt);

            //采购订单中经办人,在申请人时，用字段BZ0作为备注，故直接提交的单据则需要写入经办人
            if (CurrentUsr != null)
                sqlUp += ",shr=" + CurrentUsr.PERSON_ID
                    + ",shrmc='" + SqlText(CurrentUsr.PERSON_NAME) + "',SHRQ=sysdate ";

            // status is written only when non-empty; the time column in this table is SHRQ rather
            // than shsj.
            if (!string.IsNullOrEmpty(status))
                sqlUp += ",status=" + SqlLiteral(status);

            // WY_DPKYD is matched on JLBH with the quoted jlbh.
            sqlUp += " where JLBH=" + SqlLiteral(jlbh);

            // A jlbh with no matching row changes nothing, and no result is checked.
            this.DataProvider.ExecuteNonQuery(sqlUp, null);
        }

        /// <summary>
        /// 更新物流单据
        /// </summary>
        /// <param name="jlbh"></param>
        /// <param name="status"></param>
        /// <param name="djspzt"></param>
        /// <param name="CurrentUsr"></param>
        public void UpdateWLDPStatus(string jlbh, string status, string djspzt, XTCZYInfo CurrentUsr)
        {
            //状态
            string sqlUp = "update WY_WLDPDEF set spzt=" + SqlLiteral(djspzt);

            //采购订单中经办人,在申请人时，用字段BZ0作为备注，故直接提交的单据则需要写入经办人
            if (CurrentUsr != null)
                sqlUp += ",zxr=" + CurrentUsr.PERSON_ID
                    + ",zxrmc='" + SqlText(CurrentUsr.PERSON_NAME) + "'"
                    + ",zxrq=sysdate ";

            // Same conditional status rule. The user fields are the zxr set, as in UpdateDJStatus.
            if (!string.IsNullOrEmpty(status))
                sqlUp += ",status=" + SqlLiteral(status);

            // WY_WLDPDEF is keyed by wldpid, so the jlbh argument must carry a wldpid value.
            sqlUp += " where wldpid=" + SqlLiteral(jlbh);

            // Any result of the update is discarded.
            this.DataProvider.ExecuteNonQuery(sqlUp, null);
        }
        #endregion

        public DataTable Get_SKFS(string skfs)
        {
            String strSql = "SELECT * ";
            strSql += " FROM  SKFS ";
            // With no code, the whole table comes back sorted by CODE. With a code, only the
            // matching rows come back, and no ORDER BY is added.
            if (string.IsNullOrEmpty(skfs))
            {
                strSql += " ORDER BY CODE";
            }
            else
            {
                strSql += " where CODE= " + SqlLiteral(skfs);
            }
            return DataProvider.ExecuteTable(strSql);
        }

        /// <summary>
        ///分页
        /// </summary>
        /// <returns></returns>
        public DataTable Get_SKFS_Page(int pageindex, int pagesize, out int rownum)
        {
            // where 1=1 lets conditions be appended with and; none are added here.
            string sql = "select * from SKFS where 1=1 ";
            sql += " order by CODE asc";
            // The count wraps the full ordered query as an inline view, so rownum gets the total
            // number of rows rather than the number on the page.
            string sqlcount = "select count(1) from (" + sql + ")";
            // Reads the single cell of the count result as text and parses it to an int.
            rownum = Int32.Parse(this.DataProvider.ExecuteTable(sqlcount).Rows[0][0].ToString());
            // Paging is left to the provider's ExecuteTable overload that takes the page index and
            // page size.
            return this.DataProvider.ExecuteTable(pageindex, pagesize, sql);
        }

        /// <summary>
        /// 建单获取优惠券名称
        /// </summary>
        /// <returns></returns>
        public DataTable Get_YHQ()
        {
            // Lists the id and name of every YHQDEF row in ascending YHQID order, with no filter.
            string sql = "select YHQID,YHQMC from YHQDEF order by YHQID";
            return this.DataProvider.ExecuteTable(sql);
        }


        /// <summary>
        ///分页
        /// </summary>
        /// <returns></returns>
        public DataTable Get_YHQ(int pageindex, int pagesize, string id, string name, out int rownum)
        {
            string sql = "select Y.YHQID,Y.YHQMC from YHQDEF Y where 1=1 ";
            // An empty id or name skips its filter. When both are given, both must match.
            if (!string.IsNullOrEmpty(id))
            {
                sql += " and Y.YHQID=" + SqlLiteral(id);
            }
            if (!string.IsNullOrEmpty(name))
            {
                // name is escaped for quotes only and wrapped in %, so it matches anywhere in
                // YHQMC; a % or _ inside name still acts as a LIKE wildcard.
                sql += " and Y.YHQMC LIKE '%" + SqlText(name) + "%' ";
            }
            // This overload sorts by descending YHQID, unlike the other two.
            sql += " order by Y.YHQID desc";
            string sqlcount = "select count(1) from (" + sql + ")";
            // rownum is the total count of filtered rows, computed before the page is fetched.
            rownum = Int32.Parse(this.DataProvider.ExecuteTable(sqlcount).Rows[0][0].ToString());
            return this.DataProvider.ExecuteTable(pageindex, pagesize, sql);
        }

        /// <summary>
        /// 获得优惠券名称数据
        /// </summary>
        /// <returns></returns>
        public DataTable Get_YHQ(string jlbh)
        {
            string sql = "select YHQID,YHQMC from YHQDEF";
            // An empty jlbh returns every row; otherwise only rows whose YHQID equals it.
            if (!string.IsNullOrEmpty(jlbh))
            {
                sql += " where YHQID=" + SqlLiteral(jlbh);
            }
            sql += " order by YHQID";
            return this.DataProvider.ExecuteTable(sql);
        }

        #region 门店-[推荐方案表头 奖扣促销表头  ]

        /// <summary>
        /// 门店
        /// </summary>
        /// <returns></returns>
        public DataTable Get_FDList(string ryid)
        {
            // Aliases mdid and mdmc to FDBH and FDMC, the same names Get_FDListInfo returns. No
            // status filter is applied here, unlike Get_FDListInfo.
            string sql = "select f.mdid FDBH,f.mdmc FDMC from b2c_mddy f";
            sql += " order by f.mdid";
            return this.DataProvider.ExecuteTable(sql);

        }

        /// <summary>
        /// 门店2 修改为code为数组进行查询
        /// </summary>
        /// <param name="storeCodeList"> 门店CODE列表</param>
        /// <returns></returns>
        public DataTable Get_FDListInfo(List<string> storeCodeList)
        {
            // A null or empty list returns null rather than an empty DataTable, so callers must
            // test for null.
            if (storeCodeList == null || storeCodeList.Count == 0)
            {
                return null;
            }
            // Each code is quoted before joining: A01 and B'2 become 'A01','B''2'. A null code
            // becomes '' and still adds an entry. Because the list was checked to be non-empty
            // above, this string is never empty, so the IN filter below is always applied.
            string fdbhList = String.Join(",", storeCodeList.Select(code => SqlLiteral(code)).ToArray());//将数组按逗号连接起来

            string sql = "select F.MDID FDBH,F.MDMC FDMC from B2C_MDDY f ";
            // Only rows with status 1 are returned, even when their MDID is in the list.
            sql += " where f.status=1 ";
            //门店CODE 收集的范围增加判断
            if (!string.IsNullOrEmpty(fdbhList))
            {
                //fdbhList 为一个数组，用逗号间隔开
                sql += " and  f.MDID in (" + fdbhList + ")";
            }
            sql += " order by F.MDID";
            return this.DataProvider.ExecuteTable(sql);

        }
        /// <summary>
        /// 门店名称
        /// </summary>
        /// <returns></returns>
        public DataTable Get_FDMC(string fdbh)
        {
            // Only STATUS=1 rows are returned. An empty fdbh returns all of them sorted by FDBH;
            // otherwise only the matching FDBH.
            string sql = "select * from WY_FDDEF where 1=1 and STATUS=1 ";
            if (!string.IsNullOrEmpty(fdbh))
            {
                sql += " and FDBH=" + SqlLiteral(fdbh);
            }
            sql += " order by FDBH";
            return this.DataProvider.ExecuteTable(sql);
        }
        #endregion


        #region SKT
        /// <summary>
        /// 检查优惠券编号是否存在
        /// </summary>
        ///<returns></returns>
        public DataTable checkIdRequest(string addId)
        {
            // Returns a row for each matching YHQID, so an empty table means the id is not in
            // YHQDEF. The value is escaped and quoted by hand, giving the same text as SqlLiteral.
            string sql = "select 1 from YHQDEF WHERE YHQID = '" + SqlText(addId) + "' ";
            return this.DataProvider.ExecuteTable(sql);
        }


        /// <summary>
        /// 检查是否有收款台编号
        /// </summary>
        ///<returns></returns>
        public Boolean Check_SKT(string sktno)
        {
            // A null or empty number returns false without querying.
            if (!string.IsNullOrEmpty(sktno))
            {
                string strSql = " select count(sktno) from skt where sktno = " + SqlLiteral(sktno);
                System.Data.DataTable dt = this.DataProvider.ExecuteTable(strSql);
                // True only when the count is exactly 1. No match and duplicate SKTNO rows both
                // give false.
                return dt.Rows[0][0].ToString() == "1";
            }
            return false;

        }



        /// <summary>
        /// 网络包信息更新
        /// </summary>
        /// <returns></returns>
        public void Update_STATION(string sktno)
        {

            // Clears WKBS on the STATION row whose STATION_ID equals sktno. In Oracle the ''
            // assigned here is stored as NULL.
            string strSql = "  UPDATE STATION SET WKBS='' WHERE STATION_ID='" + SqlText(sktno) + "'";
            DataProvider.ExecuteTable(strSql);
        }
        /// <summary>
        /// 获取收款台编号
        /// </summary>
        /// <returns></returns>
        public DataTable Get_SKT()
        {
            string strSql = " select SKTNO from SKT order by SKTNO";
            return DataProvider.ExecuteTable(strSql);
        }

        public System.Data.DataTable Get_SKTZT()
        {
            // DT subtracts the two times read as HHMM numbers: at 09:30 with gxsj at 09:15 it
            // gives 930-915 = 15. Only the time of day enters the sum, and the current time comes
            // from the database clock.
            string strSql = " select SKTNO,to_number(to_char(sysdate,'hh24mi'))-to_number(to_char(gxsj,'hh24mi')) DT,SKY from SKT order by SKTNO ";//网络图标状态
            return DataProvider.ExecuteTable(strSql);
        }
        /// <summary>
        /// 获取收款方式及收款台金额
        /// </summary>
        /// <returns></returns>
        public DataTable Get_NAME()
        {
            // Two constant rows, both with code 0, are unioned with the SKFS rows. The final ORDER
            // BY sorts the whole union, and UNION drops exact duplicates. The same two constant
            // names appear as row names in Get_SKJE's output.
            string strSql = " select 0 code, '合计' as name from dual union ";
            strSql += " select 0 code,'交易次数'as name from dual union ";
            strSql += " select code, name from skfs order by code ";
            return DataProvider.ExecuteTable(strSql);
        }

        /// <summary>
        /// 获取收款台金额
        /// </summary>
        /// <returns></returns>
        public DataTable Get_SKJE(string sktno)
        {
            string strSql = "";
            // Today's date comes from the application server clock rather than the database
            // sysdate, formatted to match the yyyy-mm-dd masks in the to_date calls below.
            string strJzrq = DateTime.Today.ToString("yyyy-MM-dd");
            if (string.IsNullOrEmpty(sktno))
            {
                // With no counter number, a single placeholder total row with an empty skje is
                // returned and no sales tables are read.
                strSql = " select 0 code,'合计' as name, '' skje from dual";
            }
            else
            {
                // First branch: the total of XSJLM.SKJE for this counter where JZRQ is today and
                // JYSJ is after midnight today. Header and line rows are joined on SKTNO and JLBH.
                strSql = "select 0 code,  '合计' as name, sum(m.SKJE) skje from XSJL x, XSJLM m where x.SKTNO=m.SKTNO and x.JLBH=m.JLBH and x.JZRQ=to_date('" + strJzrq + "','yyyy-mm-dd') and x.JYSJ>to_date('" + strJzrq + " 00:00:00','yyyy-MM-dd HH24:mi:ss') and x.sktno ='" + SqlText(sktno) + "'";
                 // Second branch: count(*) over the same join, so it counts joined XSJL-XSJLM row
                 // pairs. The count is placed in the skje column, so all three branches have the
                 // same three columns.
                 strSql += " union select 0 code,  '交易次数' AS name,count(*) AS skje from XSJL x, XSJLM m  where x.SKTNO=m.SKTNO and x.JLBH=m.JLBH and x.JZRQ= to_date('" + strJzrq + "','yyyy-mm-dd') and x.JYSJ>to_date('" + strJzrq + " 00:00:00','yyyy-MM-dd HH24:mi:ss') and x.sktno ='" + SqlText(sktno) + "'";
                 // Third branch: one row per payment method, joining SKFS on M.SKFS=S.CODE, with
                 // code set to 0.
                 strSql += " union select 0 code,  S.NAME ,sum(m.SKJE) SKJE from XSJL x, XSJLM m,SKFS S where x.SKTNO=m.SKTNO and x.JLBH=m.JLBH AND M.SKFS=S.CODE and x.JZRQ= to_date('" + strJzrq + "','yyyy-mm-dd') and x.JYSJ>to_date('" + strJzrq + " 00:00:00','yyyy-MM-dd HH24:mi:ss') and x.sktno ='" + SqlText(sktno) + "'";
                 // This GROUP BY belongs to the third select only. The first two are plain
                 // aggregates that each return one row.
                 strSql += "  GROUP BY NAME";
            }
            return DataProvider.ExecuteTable(strSql);
        }
       
        /// <summary>
        /// 暂用
        /// </summary>
        /// <param name="sktno"></param>
        /// <returns></returns>
        public DataTable SumSKJE(string sktno)
        {
            // Same total as the first branch of Get_SKJE, without the code and name columns. An
            // empty sktno becomes '' and matches no row.
            string strSql = "select sum(m.SKJE) skje from XSJL x, XSJLM m where x.SKTNO=m.SKTNO and x.JLBH=m.JLBH and x.JZRQ= to_date('" + DateTime.Today.ToString("yyyy-MM-dd") + "','yyyy-mm-dd') and x.JYSJ>to_date('" + DateTime.Today.ToString("yyyy-MM-dd") + " 00:00:00','yyyy-MM-dd HH24:mi:ss') and x.sktno ='" + SqlText(sktno) + "'";
            return DataProvider.ExecuteTable(strSql);
        }

        /// <summary>
        /// dqrq is the current date and xsdbrq the comparison date; both are escaped and compared
        /// as text with JZRQ. bmdmjb sets how many leading BMDM characters identify the grouping
        /// department. With bmdmjb 2, substr(B.BMDM,1,4) must equal C.BMDM, so each department's
        /// rows roll up into the BM row whose code is their first four characters.
        /// </summary>
        public DataTable Get_MainSSXS(string dqrq, string xsdbrq, int bmdmjb)
        {
            dqrq = SqlText(dqrq);
            xsdbrq = SqlText(xsdbrq);
            // The outer query sums each grouping department across all XSSD1/XSSD2 slots. XSYC1,
            // XSYC2, XSYC, COMPARE and MC are returned as constants 0 or ''. order by 3 sorts by
            // summed XSJE, largest first.
            string strSql = "  select BMDM,DEPT_NAME,sum(XSJE) XSJE,sum(XSBS) XSBS,sum(OLD_XSJE) OLD_XSJE,sum(OLD_XSBS) OLD_XSBS,0 XSYC1,0 XSYC2,0 XSYC,'' COMPARE,0 MC ";
            strSql += " from ( ";
            strSql += " select C.BMDM,C.DEPT_NAME,A.XSSD1,A.XSSD2,sum(A.XSJE) XSJE,sum(A.XSBS) XSBS, ";
            // For each current-date slot, this is the comparison-date XSJE of the same XSSD1 under
            // the same grouping department; nvl turns a missing match into 0.
            strSql += " nvl((select sum(XSJE) from REAL_XS_BMSDHZ Z1,BM B1 where Z1.XSSD1=A.XSSD1 and Z1.DEPTID=B1.DEPTID and substr(B1.BMDM,1," + (2 * bmdmjb).ToString() + ")=C.BMDM and Z1.JZRQ='" + xsdbrq + "'),0) OLD_XSJE, ";
            strSql += " nvl((select sum(XSBS) from REAL_XS_BMSDHZ Z2,BM B2 where Z2.XSSD1=A.XSSD1 and Z2.DEPTID=B2.DEPTID and substr(B2.BMDM,1," + (2 * bmdmjb).ToString() + ")=C.BMDM and Z2.JZRQ='" + xsdbrq + "'),0) OLD_XSBS, ";
            strSql += " '' COMPARE ";
            strSql += " from REAL_XS_BMSDHZ A,BM B,BM C ";
            strSql += " where A.DEPTID=B.DEPTID and substr(B.BMDM,1," + (2 * bmdmjb).ToString() + ")=C.BMDM  and A.JZRQ='" + dqrq + "' ";
            strSql += " group by C.BMDM,C.DEPT_NAME,A.XSSD1,A.XSSD2";
            strSql += " union ";
            // The second branch adds comparison-date slots that have no current-date data for that
            // department, with current XSJE and XSBS set to 0, so those slots still count in
            // OLD_XSJE and OLD_XSBS.
            strSql += "select C.BMDM,C.DEPT_NAME,A.XSSD1,A.XSSD2,0 XSJE,0 XSBS,sum(A.XSJE) OLD_XSJE,sum(A.XSBS) OLD_XSBS,  ";
            strSql += " '' COMPARE ";
            strSql += " from REAL_XS_BMSDHZ A,BM B,BM C ";
            strSql += " where A.DEPTID=B.DEPTID and substr(B.BMDM,1," + (2 * bmdmjb).ToString() + ")=C.BMDM  and A.JZRQ='" + xsdbrq + "'";
            // The not exists keeps a slot already covered by the first branch's nvl subqueries
            // from being counted a second time.
            strSql += " and not exists(select 1 from REAL_XS_BMSDHZ Z1,BM B1 where Z1.XSSD1=A.XSSD1 and Z1.DEPTID=B1.DEPTID and substr(B1.BMDM,1," + (2 * bmdmjb).ToString() + ")=C.BMDM and Z1.JZRQ='" + dqrq + "')";
            strSql += " group by C.BMDM,C.DEPT_NAME,A.XSSD1,A.XSSD2";
            strSql += " )  Main";
            strSql += "  group by BMDM,DEPT_NAME order by 3  desc ";
            return this.DataProvider.ExecuteTable(strSql);
        }
        /// <summary>
        /// Returns the inner per-slot rows of Get_MainSSXS without the outer roll-up. bmdm is
        /// quoted with SqlLiteral, while the dates stay as escaped text that the SQL wraps in
        /// quotes itself.
        /// </summary>
        public DataTable Get_ItemSSXS(string dqrq, string xsdbrq, string bmdm, int bmdmjb)
        {
            dqrq = SqlText(dqrq);
            xsdbrq = SqlText(xsdbrq);
            bmdm = SqlLiteral(bmdm);
            string strSql = "select C.BMDM,C.DEPT_NAME,A.XSSD1,A.XSSD2,sum(A.XSJE) XSJE,sum(A.XSBS) XSBS, ";
            strSql += " nvl((select sum(XSJE) from REAL_XS_BMSDHZ Z1,BM B1 where Z1.XSSD1=A.XSSD1 and Z1.DEPTID=B1.DEPTID and substr(B1.BMDM,1," + (2 * bmdmjb).ToString() + ")=C.BMDM and Z1.JZRQ='" + xsdbrq + "'),0) OLD_XSJE, ";
            strSql += " nvl((select sum(XSBS) from REAL_XS_BMSDHZ Z2,BM B2 where Z2.XSSD1=A.XSSD1 and Z2.DEPTID=B2.DEPTID and substr(B2.BMDM,1," + (2 * bmdmjb).ToString() + ")=C.BMDM and Z2.JZRQ='" + xsdbrq + "'),0) OLD_XSBS, ";
            strSql += " '' COMPARE ";
            strSql += " from REAL_XS_BMSDHZ A,BM B,BM C ";
            strSql += " where A.DEPTID=B.DEPTID and substr(B.BMDM,1," + (2 * bmdmjb).ToString() + ")=C.BMDM  and A.JZRQ='" + dqrq + "' ";
            // Limits B, the department of each sales row, to the exact code given; the same limit
            // is repeated in the second branch.
            strSql += " and B.BMDM=" + bmdm;
            strSql += " group by C.BMDM,C.DEPT_NAME,A.XSSD1,A.XSSD2";
            strSql += " union ";
            strSql += "select C.BMDM,C.DEPT_NAME,A.XSSD1,A.XSSD2,0 XSJE,0 XSBS,sum(A.XSJE) OLD_XSJE,sum(A.XSBS) OLD_XSBS,  ";
            strSql += " '' COMPARE ";
            strSql += " from REAL_XS_BMSDHZ A,BM B,BM C ";
            strSql += " where A.DEPTID=B.DEPTID and substr(B.BMDM,1," + (2 * bmdmjb).ToString() + ")=C.BMDM  and A.JZRQ='" + xsdbrq + "'";
            strSql += " and B.BMDM=" + bmdm;
            strSql += " and not exists(select 1 from REAL_XS_BMSDHZ Z1,BM B1 where Z1.XSSD1=A.XSSD1 and Z1.DEPTID=B1.DEPTID and substr(B1.BMDM,1," + (2 * bmdmjb).ToString() + ")=C.BMDM and Z1.JZRQ='" + dqrq + "')";
            strSql += " group by C.BMDM,C.DEPT_NAME,A.XSSD1,A.XSSD2";
            return this.DataProvider.ExecuteTable(strSql);
        }


        /// <summary>
        /// Same two-branch current-versus-comparison layout as Get_MainSSXS, keyed by SPFL instead
        /// of department. substr(S.SPFL,1,spfljb) picks the category at that level: with spfljb 4,
        /// each item counts toward the SPFL row whose code is its first four characters.
        /// </summary>
        public DataTable Get_SPFLSSXS(string dqrq, string xsdbrq, string spfljb, string UserId)
        {
            dqrq = SqlText(dqrq);
            xsdbrq = SqlText(xsdbrq);
            // spfljb is quoted, so substr receives a string such as '4' as its length argument,
            // which Oracle converts to a number.
            spfljb = SqlLiteral(spfljb);
            // Get_bmqxxs supplies the department list for UserId. The value "0" means no
            // department filter; any other value is placed inside IN(...) exactly as returned,
            // with no quoting added here.
            string sBMLY = Get_bmqxxs(UserId, WYDefine.BMLX.QTBM);
            string strSql = "  select SPFL,SPFLMC,sum(XSJE) XSJE,sum(XSBS) XSBS,sum(OLD_XSJE) OLD_XSJE,sum(OLD_XSBS) OLD_XSBS,0 XSYC1,0 XSYC2,0 XSYC,'' COMPARE,0 MC ";
            strSql += " from ( ";
            strSql += " select B.SPFL,B.NAME SPFLMC,A.XSSD1,A.XSSD2,sum(A.XSJE) XSJE,sum(A.XSBS) XSBS, ";
            strSql += " nvl((select sum(C.XSJE) from REAL_XS_BMSDHZ C,SPXX X where C.SP_ID=X.SP_ID and C.XSSD1=A.XSSD1 and substr(X.SPFL,1," + spfljb + ")=B.SPFL and C.JZRQ='" + xsdbrq + "'),0) OLD_XSJE, ";
            strSql += " nvl((select sum(C.XSBS) from REAL_XS_BMSDHZ C,SPXX X where C.SP_ID=X.SP_ID and C.XSSD1=A.XSSD1 and substr(X.SPFL,1," + spfljb + ")=B.SPFL and C.JZRQ='" + xsdbrq + "'),0) OLD_XSBS, ";
            strSql += " '' COMPARE ";
            strSql += " from REAL_XS_BMSDHZ A,SPXX S,SPFL B ";
            strSql += " where  A.SP_ID=S.SP_ID and substr(S.SPFL,1," + spfljb + ")=B.SPFL and A.JZRQ='" + dqrq + "' ";
            if (sBMLY != "0")
            {
                // Keeps only sales rows whose DEPTID belongs to a BM row with one of the listed
                // codes.
                strSql += " and exists(select 1 from BM where BM.DEPTID=A.DEPTID and BM.BMDM in(" + sBMLY + "))";
            }
            strSql += " group by  B.SPFL,B.NAME,A.XSSD1,A.XSSD2";
            strSql += " union ";
            strSql += "select B.SPFL,B.NAME SPFLMC,A.XSSD1,A.XSSD2,0 XSJE,0 XSBS,sum(A.XSJE) OLD_XSJE,sum(A.XSBS) OLD_XSBS,  ";
            strSql += " '' COMPARE ";
            strSql += " from REAL_XS_BMSDHZ A,SPXX S,SPFL B ";
            strSql += " where A.SP_ID=S.SP_ID and substr(S.SPFL,1," + spfljb + ")=B.SPFL  and A.JZRQ='" + xsdbrq + "'";
            if (sBMLY != "0")
            {
                // Applies the same department filter to the comparison-date branch.
                strSql += " and exists(select 1 from BM where BM.DEPTID=A.DEPTID and BM.BMDM in(" + sBMLY + "))";
            }
            // Drops comparison-date slots that already have current-date data for this category,
            // so they are not counted twice.
            strSql += " and not exists(select 1 from REAL_XS_BMSDHZ C,SPXX X where C.SP_ID=X.SP_ID and C.XSSD1=A.XSSD1 and substr(X.SPFL,1," + spfljb + ")=B.SPFL and C.JZRQ='" + dqrq + "')";
            strSql += " group by  B.SPFL,B.NAME,A.XSSD1,A.XSSD2";
            strSql += " )  Main";
            // Rows are summed per category and ordered by total XSJE, largest first.
            strSql += "  group by SPFL,SPFLMC order by 3  desc ";
            return this.DataProvider.ExecuteTable(strSql);
        }
        /// <summary>
        /// Per-slot detail for a single category: the inner query of the other overload with B.SPFL
        /// fixed to spfl in both branches, and no outer roll-up.
        /// </summary>
        public DataTable Get_SPFLSSXS(string dqrq, string xsdbrq, string spfl, string spfljb, string UserId)
        {
            dqrq = SqlText(dqrq);
            xsdbrq = SqlText(xsdbrq);
            spfl = SqlLiteral(spfl);
            spfljb = SqlLiteral(spfljb);
            // The same "0" rule decides whether the department filter is added to each branch.
            string sBMLY = Get_bmqxxs(UserId, WYDefine.BMLX.QTBM);
            string strSql = " select B.SPFL,B.NAME SPFLMC,A.XSSD1,A.XSSD2,sum(A.XSJE) XSJE,sum(A.XSBS) XSBS, ";
            strSql += " nvl((select sum(C.XSJE) from REAL_XS_BMSDHZ C,SPXX X where C.SP_ID=X.SP_ID and C.XSSD1=A.XSSD1 and substr(X.SPFL,1," + spfljb + ")=B.SPFL and C.JZRQ='" + xsdbrq + "'),0) OLD_XSJE, ";
            strSql += " nvl((select sum(C.XSBS) from REAL_XS_BMSDHZ C,SPXX X where C.SP_ID=X.SP_ID and C.XSSD1=A.XSSD1 and substr(X.SPFL,1," + spfljb + ")=B.SPFL and C.JZRQ='" + xsdbrq + "'),0) OLD_XSBS, ";
            strSql += " '' COMPARE ";
            strSql += " from REAL_XS_BMSDHZ A,SPXX S,SPFL B ";
            strSql += " where  A.SP_ID=S.SP_ID and substr(S.SPFL,1," + spfljb + ")=B.SPFL and A.JZRQ='" + dqrq + "' ";
            strSql += " and B.SPFL =" + spfl;
            if (sBMLY != "0")
            {
                strSql += " and exists(select 1 from BM where BM.DEPTID=A.DEPTID and BM.BMDM in(" + sBMLY + "))";
            }
            strSql += " group by  B.SPFL,B.NAME,A.XSSD1,A.XSSD2";
            strSql += " union ";
            strSql += "select B.SPFL,B.NAME SPFLMC,A.XSSD1,A.XSSD2,0 XSJE,0 XSBS,sum(A.XSJE) OLD_XSJE,sum(A.XSBS) OLD_XSBS,  ";
            strSql += " '' COMPARE ";
            strSql += " from REAL_XS_BMSDHZ A,SPXX S,SPFL B ";
            strSql += " where A.SP_ID=S.SP_ID and substr(S.SPFL,1," + spfljb + ")=B.SPFL  and A.JZRQ='" + xsdbrq + "'";
            strSql += " and B.SPFL =" + spfl;
            if (sBMLY != "0")
            {
                strSql += " and exists(select 1 from BM where BM.DEPTID=A.DEPTID and BM.BMDM in(" + sBMLY + "))";
            }
            strSql += " and not exists(select 1 from REAL_XS_BMSDHZ C,SPXX X where C.SP_ID=X.SP_ID and C.XSSD1=A.XSSD1 and substr(X.SPFL,1," + spfljb + ")=B.SPFL and C.JZRQ='" + dqrq + "')";
            strSql += " group by  B.SPFL,B.NAME,A.XSSD1,A.XSSD2";
            return this.DataProvider.ExecuteTable(strSql);
        }


        /// <summary>
        /// Same comparison as Get_SPFLSSXS, but grouped by S.SB joined to SPSB on SBID. There is no
        /// level argument, because each item's SB is used whole.
        /// </summary>
        public DataTable Get_SPPPSSXS(string dqrq, string xsdbrq, string UserId)
        {
            dqrq = SqlText(dqrq);
            xsdbrq = SqlText(xsdbrq);
            string sBMLY = Get_bmqxxs(UserId, WYDefine.BMLX.QTBM);
            string strSql = "  select  SPSB,SPSBMC,sum(XSJE) XSJE,sum(XSBS) XSBS,sum(OLD_XSJE) OLD_XSJE,sum(OLD_XSBS) OLD_XSBS,0 XSYC1,0 XSYC2,0 XSYC,'' COMPARE,0 MC ";
            strSql += " from ( ";
            strSql += " select  S.SB SPSB,B.NAME SPSBMC,A.XSSD1,A.XSSD2,sum(A.XSJE) XSJE,sum(A.XSBS) XSBS, ";
            // Comparison-date figures for the same XSSD1 and the same SB; nvl turns no match into
            // 0.
            strSql += " nvl((select sum(C.XSJE) from REAL_XS_BMSDHZ C,SPXX X where C.SP_ID=X.SP_ID and C.XSSD1=A.XSSD1 and X.SB=S.SB and C.JZRQ='" + xsdbrq + "'),0) OLD_XSJE, ";
            strSql += " nvl((select sum(C.XSBS) from REAL_XS_BMSDHZ C,SPXX X where C.SP_ID=X.SP_ID and C.XSSD1=A.XSSD1 and X.SB=S.SB and C.JZRQ='" + xsdbrq + "'),0) OLD_XSBS, ";
            strSql += " '' COMPARE ";
            strSql += " from REAL_XS_BMSDHZ A,SPXX S,SPSB B ";
            strSql += " where  A.SP_ID=S.SP_ID and S.SB=B.SBID and A.JZRQ='" + dqrq + "' ";
            if (sBMLY != "0")
            {
                strSql += " and exists(select 1 from BM where BM.DEPTID=A.DEPTID and BM.BMDM in(" + sBMLY + "))";
            }
            strSql += " group by S.SB,B.NAME,A.XSSD1,A.XSSD2 ";
            strSql += " union ";
            strSql += "select S.SB SPSB,B.NAME SPSBMC,A.XSSD1,A.XSSD2,0 XSJE,0 XSBS,sum(A.XSJE) OLD_XSJE,sum(A.XSBS) OLD_XSBS,  ";
            strSql += " '' COMPARE ";
            strSql += " from REAL_XS_BMSDHZ A,SPXX S,SPSB B ";
            strSql += " where A.SP_ID=S.SP_ID and S.SB=B.SBID and A.JZRQ='" + xsdbrq + "'";
            if (sBMLY != "0")
            {
                strSql += " and exists(select 1 from BM where BM.DEPTID=A.DEPTID and BM.BMDM in(" + sBMLY + "))";
            }
            // Keeps comparison-date slots only where the current date has no rows for that SB and
            // XSSD1.
            strSql += " and not exists(select 1 from REAL_XS_BMSDHZ C,SPXX X where C.SP_ID=X.SP_ID and C.XSSD1=A.XSSD1 and X.SB=S.SB and C.JZRQ='" + dqrq + "')";
            strSql += " group by S.SB,B.NAME,A.XSSD1,A.XSSD2 ";
            strSql += " )  Main";
            strSql += "  group by SPSB,SPSBMC order by 3  desc ";
            return this.DataProvider.ExecuteTable(strSql);
        }

        /// <summary>
        /// Per-slot detail for a single SB: sppp is quoted and matched against B.SBID in both
        /// branches, without the outer roll-up.
        /// </summary>
        public DataTable Get_SPPPSSXS(string dqrq, string xsdbrq, string sppp, string UserId)
        {
            dqrq = SqlText(dqrq);
            xsdbrq = SqlText(xsdbrq);
            sppp = SqlLiteral(sppp);

            string sBMLY = Get_bmqxxs(UserId, WYDefine.BMLX.QTBM);
            string strSql = " select  S.SB SPSB,B.NAME SPSBMC,A.XSSD1,A.XSSD2,sum(A.XSJE) XSJE,sum(A.XSBS) XSBS, ";
            strSql += " nvl((select sum(C.XSJE) from REAL_XS_BMSDHZ C,SPXX X where C.SP_ID=X.SP_ID and C.XSSD1=A.XSSD1 and X.SB=S.SB and C.JZRQ='" + xsdbrq + "'),0) OLD_XSJE, ";
            strSql += " nvl((select sum(C.XSBS) from REAL_XS_BMSDHZ C,SPXX X where C.SP_ID=X.SP_ID and C.XSSD1=A.XSSD1 and X.SB=S.SB and C.JZRQ='" + xsdbrq + "'),0) OLD_XSBS, ";
            strSql += " '' COMPARE ";
            strSql += " from REAL_XS_BMSDHZ A,SPXX S,SPSB B ";
            strSql += " where  A.SP_ID=S.SP_ID and S.SB=B.SBID and A.JZRQ='" + dqrq + "' ";
            strSql += " and B.SBID =" + sppp;
            if (sBMLY != "0")
            {
                strSql += " and exists(select 1 from BM where BM.DEPTID=A.DEPTID and BM.BMDM in(" + sBMLY + "))";
            }
            strSql += " group by S.SB,B.NAME,A.XSSD1,A.XSSD2 ";
            strSql += " union ";
            strSql += "select S.SB SPSB,B.NAME SPSBMC,A.XSSD1,A.XSSD2,0 XSJE,0 XSBS,sum(A.XSJE) OLD_XSJE,sum(A.XSBS) OLD_XSBS,  ";
            strSql += " '' COMPARE ";
            strSql += " from REAL_XS_BMSDHZ A,SPXX S,SPSB B ";
            strSql += " where A.SP_ID=S.SP_ID and S.SB=B.SBID and A.JZRQ='" + xsdbrq + "'";
            strSql += " and B.SBID =" + sppp;
            if (sBMLY != "0")
            {
                strSql += " and exists(select 1 from BM where BM.DEPTID=A.DEPTID and BM.BMDM in(" + sBMLY + "))";
            }
            strSql += " and not exists(select 1 from REAL_XS_BMSDHZ C,SPXX X where C.SP_ID=X.SP_ID and C.XSSD1=A.XSSD1 and X.SB=S.SB and C.JZRQ='" + dqrq + "')";
            strSql += " group by S.SB,B.NAME,A.XSSD1,A.XSSD2 ";
            return this.DataProvider.ExecuteTable(strSql);
        }


        /// <summary>
        /// Returns the listed BM columns for every department when bmdm is empty, or only for the
        /// exact BMDM otherwise. No ORDER BY is applied.
        /// </summary>
        public DataTable getBMShowData(string bmdm)
        {
            string strSql = "SELECT A.DEPTID,A.BMDM,A.DEPT_NAME,A.BMQC,A.MJBZ,A.BJ_HSBM,A.BJ_CGZX FROM BM A WHERE 1=1 ";
            if (!string.IsNullOrEmpty(bmdm))
            {
                strSql += " and BMDM='" + SqlText(bmdm) + "'";
            }

            return DataProvider.ExecuteTable(strSql);

        }

        #endregion

    }
}
