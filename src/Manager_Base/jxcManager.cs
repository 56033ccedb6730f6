/*
 * Looks up departments, staff, manufacturers and sales categories through the inherited
 * DataProvider by building SQL text in which each caller value sits inside a quoted literal after
 * passing through EscapeSql. The two name methods walk a code hierarchy. They find one row's code,
 * collect the names of every row whose code is a prefix of it, and join them with a separator. The
 * paged methods run the same SQL twice: first in full to get a row count, then through the paged
 * ExecuteTable overload for one page.
 */
using DataProvider;
using System;
using System.Data;
using System.Linq;

// 进出类manager类 所有关于进出方面公共类

namespace BrireTo.Order.Manager.Manager_Base
{
    /// <summary>
    /// 进出manager类
    /// </summary>
    public class jxcManager : WYlibManager
    {
        internal jxcManager(IDataProvider dataProvider)
            : base(dataProvider)
        { }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // A null value stays null; when it is concatenated into the SQL it adds nothing.
            if (value == null)
                return null;
            // Doubling each single quote keeps the value inside its quoted literal; for example
            // O'Neil becomes O''Neil.
            return value.Replace("'", "''");
        }

        /// <summary>
        /// 获取所有部门名称
        /// </summary>
        /// <param name="deptid">deptid：889201  </param>
        /// <param name="lstr">','</param>
        /// <returns></returns>
        public String Get_BMMC_ALL(string deptid, string lstr)
        {
            if (!String.IsNullOrEmpty(deptid))
            {
                // The join keeps a row A when B's code starts with A's code, so the row itself and
                // all its ancestors match. For a department code 0102, rows coded 01 and 0102 both
                // match, and ordering by code lists the names from the top level down.
                string strCXZJB = @" select A.DEPT_NAME  FROM BM A,(SELECT BMDM  FROM BM WHERE DEPTID = '" + EscapeSql(deptid) + "') B WHERE B.BMDM LIKE A.BMDM || '%' ORDER BY A.BMDM  ";
                // Starting from null means that when no rows are found the method returns null,
                // not an empty string.
                string rtMsg = null;
                DataTable zjbdt = this.DataProvider.ExecuteTable(strCXZJB);
                if (zjbdt != null && zjbdt.Rows.Count > 0)
                {
                    for (int i = 0; i < zjbdt.Rows.Count; i++)
                    {
                        // The separator is appended after every name, including the last, so two
                        // names with lstr "," give "A,B,".
                        rtMsg = rtMsg + zjbdt.Rows[i]["DEPT_NAME"] + lstr;
                    }
                }
                return rtMsg;
            }
            else
                return null;
        }

        #region 人员信息加载


        /// <summary>
        /// 人员信息加载
        /// </summary>
        /// <param name="pageSize">每页显示数量</param>
        /// <param name="pageIndex">当前页码</param>
        /// <param name="id">人员ID</param>
        /// <param name="rydm">人员代码</param>
        /// <param name="ryxm">人员姓名</param>
        /// <param name="pym">拼音码</param>
        /// <param name="rylx">人员类型：药房药师</param>
        /// <param name="bmid">部门</param>
        /// <param name="cnt"></param>
        /// <returns></returns>
        public DataTable GET_RYXX(int pageSize, int pageIndex, string id, string rydm, string ryxm, string pym, string rylx, string bmid, ref int cnt)
        {
            // The PERSON_ID > 0 condition lets each optional filter below be appended with a
            // leading "and".
            string strSql = @"select R1.RYDM,R1.PERSON_ID,R1.PERSON_NAME,R1.LZRQ,R1.GXRQ,R1.PYM,R1.DEPTID,R1.WORK_TYPE,(R1.RYDM  || ' ' || R1.PERSON_NAME) SHOWTEXT  from RYXX R1 where  R1.PERSON_ID>0  ";
            if (!String.IsNullOrEmpty(id))
            {
                strSql = strSql + " and R1.PERSON_ID='" + EscapeSql(id) + "'";
            }
            if (!String.IsNullOrEmpty(rydm))
            {
                strSql = strSql + " and R1.RYDM='" + EscapeSql(rydm) + "'";
            }
            if (!String.IsNullOrEmpty(ryxm))
            {
                strSql = strSql + " and R1.PERSON_NAME LIKE '%" + EscapeSql(ryxm) + "%'";
            }
            if (!String.IsNullOrEmpty(pym))
            {
                strSql = strSql + " and R1.PYM LIKE '%" + EscapeSql(pym) + "%'";
            }
            if (!String.IsNullOrEmpty(rylx))
            {
                strSql = strSql + " and R1.WORK_TYPE='" + EscapeSql(rylx) + "'";
            }
            if (!String.IsNullOrEmpty(bmid)) //部门
            {
                strSql = strSql + " and R1.DEPTID='" + EscapeSql(bmid) + "'";
            }
            strSql = strSql + " order by R1.RYDM";
            // The whole result set is loaded only to count it.
            DataTable alldt = this.DataProvider.ExecuteTable(strSql);
            if (alldt.Rows.Count > 0)
            {
                // When nothing matches, cnt keeps whatever value the caller passed in rather than
                // being set to zero.
                cnt = alldt.Rows.Count;
            }
            // The same SQL text, including its order by, is rerun for the requested page, so the
            // page and the count come from separate executions.
            return this.DataProvider.ExecuteTable(pageSize, pageIndex, strSql, null);
        }
        #endregion
        /// <summary>
        /// 厂家信息
        /// </summary>
        /// <param name="code"></param>
        /// <param name="pym"></param>
        /// <param name="name"></param>
        /// <param name="fdbh"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="allData"></param>
        /// <param name="cnt"></param>
        /// <returns></returns>
        public DataTable GET_FR(string code, string pym, string name, string fdbh, int pageSize, int pageIndex, ref DataTable allData, ref int cnt)
        {
            string wherestr = "";
            if (!string.IsNullOrEmpty(code))
            {
                wherestr += " and W.FRID ='" + EscapeSql(code) + "'";
            }
            if (!string.IsNullOrEmpty(name))
            {
                wherestr += " and W.NAME like '%" + EscapeSql(name.Trim()) + "%'";
            }
            // lpad pads FRID with leading zeros to six characters, so 42 is shown as 000042.
            // Grouping by FRID and NAME collapses duplicate id and name pairs.
            string strSql = "select lpad(W.FRID,6,'0') FRID, W.NAME";
            strSql += " from FRDEF W";
            strSql += " where 1=1 " + wherestr + " ";
            strSql += " group by W.FRID,W.NAME ";
            strSql += " order by W.FRID ";
            // allData hands the full unpaged result back to the caller alongside the page. cnt is
            // set only when that table is not null.
            allData = this.DataProvider.ExecuteTable(strSql);
            if (allData != null)
            {
                cnt = allData.Rows.Count;
            }
            return this.DataProvider.ExecuteTable(pageSize, pageIndex, strSql, null);
        }
        /// <summary>
        /// 获取所有销售大类名称
        /// </summary>
        /// <param name="xsddid">xsddid：889201  </param>
        /// <param name="lstr">','</param>
        /// <returns></returns>
        public String Get_XDDDMC_ALL(string xsddid, string lstr)
        {
            // The query follows the same prefix lookup as Get_BMMC_ALL, applied to the sales
            // category table. It returns the category and its ancestors joined by lstr, or null
            // when nothing matches.
            if (!String.IsNullOrEmpty(xsddid))
            {
                //default 获取对应的名称
                string strCXZJB = @"  select A.XSDDMC FROM WY_XSDD A, (SELECT XSDDDM  FROM WY_XSDD  WHERE XSDDID = '" + EscapeSql(xsddid) + "') B WHERE B.XSDDDM LIKE A.XSDDDM || '%' ORDER BY A.XSDDDM   ";
                string rtMsg = null;
                DataTable zjbdt = this.DataProvider.ExecuteTable(strCXZJB);
                if (zjbdt != null && zjbdt.Rows.Count > 0)
                {
                    for (int i = 0; i < zjbdt.Rows.Count; i++)
                    {
                        rtMsg = rtMsg + zjbdt.Rows[i]["XSDDMC"] + lstr;
                    }
                }
                return rtMsg;
            }
            else
                return null;
        }
    }
}
