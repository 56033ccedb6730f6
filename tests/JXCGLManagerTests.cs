/*
 * Exercises JXCGLManager against a live database. The constructor empties the lookup and sales
 * tables, creates TEST_DJ if it is missing and fills it with one bill per status, and seeds
 * payment methods, coupons, stores and a bill for the WY_DPKYD status test. The tests then check
 * submission rules by status, and status updates that record the approver and a time. They also
 * check lookups with paging and filters, cash-desk takings for today, and sales figures compared
 * with an earlier day by department, category and brand.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BrireTo.Order.Manager.Manager_Base;
using BrireTo.Order.Model;
using Xunit;

namespace BrireTo.Order.Manager.Tests
{
    public class JXCGLManagerTests
    {
        const string Day = "2026-12-14", Before = "2026-12-07";
        /// <summary>
        /// The apostrophe in the name is expected back unchanged in the ZXRMC or SHRMC columns.
        /// </summary>
        static readonly XTCZYInfo User = new XTCZYInfo() { PERSON_ID = "7", PERSON_NAME = "王'五" };
        readonly JXCGLManager m;

        public JXCGLManagerTests()
        {
            PropertyRows.Load();
            // Every test starts with these tables empty, so counts and orders below depend only on
            // the rows seeded here and in the test itself.
            foreach (string table in new[] { "SKFS", "YHQDEF", "B2C_MDDY", "WY_FDDEF", "SKT", "STATION", "XSJL", "XSJLM", "REAL_XS_BMSDHZ", "SPXX", "SPSB", "WY_DPKYD" })
            {
                Db.Exec("delete from " + table);
            }
            Db.Exec("create table if not exists TEST_DJ (JLBH varchar2(20), STATUS varchar2(10), SPZT varchar2(10), ZXR number(10), ZXRMC varchar2(64), "
                + "ZXRQ date, SHR number(10), SHRMC varchar2(64), SHSJ date)");
            Db.Exec("delete from TEST_DJ");
            // Holds one bill for each of the statuses 0, 1, 3 and 4; the submission and state
            // tests read them.
            Db.Exec("insert into TEST_DJ (JLBH,STATUS) values ('D0','0'),('D1','1'),('D3','3'),('D4','4')");
            Db.Exec("insert into WY_DPKYD (JLBH,STATUS) values ('K1','0')");
            Db.Exec("insert into SKFS (CODE,NAME) values ('2','支票'),('1','现金'),('3','银行卡')");
            Db.Exec("insert into YHQDEF (YHQID,YHQMC) values ('Q1','满减券'),('Q2','折扣券'),('Q3','满减大券')");
            Db.Exec("insert into B2C_MDDY (MDID,MDMC,STATUS) values ('M1','一店',1),('M2','二店',0),('M3','三店',1)");
            Db.Exec("insert into WY_FDDEF (FDBH,FDMC,STATUS) values ('1','一店',1),('2','二店',0)");
            m = (JXCGLManager)BaseClass.GetManager(typeof(JXCGLManager), BaseClass.GetDataprovider(DbConnection.BFAPP));
        }

        static string[] Col(DataTable dt, string name)
        {
            return PropertyRows.Column(dt, name);
        }

        [Fact]
        public void SubmissionChecksByStatusSet()
        {
            // IsSubtmit accepts statuses 0 and 1 but not 3 or a missing bill; IsSubtmit_WLDP
            // accepts 4 but not 1; IsSubtmit_DPHBJL accepts 3 but not 4.
            Assert.True(m.IsSubtmit("TEST_DJ", "D0", "JLBH"));
            Assert.True(m.IsSubtmit("TEST_DJ", "D1", "JLBH"));
            Assert.False(m.IsSubtmit("TEST_DJ", "D3", "JLBH"));
            Assert.False(m.IsSubtmit("TEST_DJ", "D9", "JLBH"));
            Assert.True(m.IsSubtmit_WLDP("TEST_DJ", "D4", "JLBH"));
            Assert.False(m.IsSubtmit_WLDP("TEST_DJ", "D1", "JLBH"));
            Assert.True(m.IsSubtmit_DPHBJL("TEST_DJ", "D3", "JLBH"));
            Assert.False(m.IsSubtmit_DPHBJL("TEST_DJ", "D4", "JLBH"));
        }

        /// <summary>
        /// The query must select the date column third, because row[2] is checked as the time. When
        /// person is set, the who column must hold 7, who plus MC the name, and the time must lie
        /// within a minute of now; when person is null, all three must stay empty.
        /// </summary>
        static void AssertState(string sql, string spzt, string status, string who, string person)
        {
            DataRow row = Db.Query(sql).Rows[0];
            Assert.Equal(spzt, row["SPZT"].ToString());
            Assert.Equal(status, row["STATUS"].ToString());
            Assert.Equal(person == null ? "" : "7", row[who].ToString());
            Assert.Equal(person ?? "", row[who + "MC"].ToString());
            Assert.Equal(person != null, row[2] != DBNull.Value && ((DateTime)row[2] - DateTime.Now).Duration().TotalMinutes < 1);
        }

        [Fact]
        public void BillStateUpdatesWriteApprovalStatusAndWho()
        {
            m.UpdateDJStatus("TEST_DJ", "D1", "2", "9", User);
            AssertState("select SPZT,STATUS,ZXRQ,ZXR,ZXRMC from TEST_DJ where JLBH='D1'", "9", "2", "ZXR", "王'五");
            // An empty status is expected to leave STATUS at its old 0, and with no user, no
            // approver or time is written.
            m.UpdateDJStatus("TEST_DJ", "D0", "", "8", null);
            AssertState("select SPZT,STATUS,ZXRQ,ZXR,ZXRMC from TEST_DJ where JLBH='D0'", "8", "0", "ZXR", null);
            m.UpdateDJStatus_BRSM("TEST_DJ", "D3", "5", "6", User);
            AssertState("select SPZT,STATUS,SHSJ,SHR,SHRMC from TEST_DJ where JLBH='D3'", "6", "5", "SHR", "王'五");
            m.UpdateHTStatus("H1", "2", "1", User);
            AssertState("select SPZT,STATUS,SHSJ,SHR,SHRMC from HT where HTH='H1'", "1", "2", "SHR", "王'五");
            // A null status likewise leaves STATUS at its old 0.
            m.UpdateDPKYDStatus("K1", null, "3", User);
            AssertState("select SPZT,STATUS,SHRQ,SHR,SHRMC from WY_DPKYD where JLBH='K1'", "3", "0", "SHR", "王'五");
            m.UpdateWLDPStatus("P1", "4", "2", User);
            AssertState("select SPZT,STATUS,ZXRQ,ZXR,ZXRMC from WY_WLDPDEF where WLDPID='P1'", "2", "4", "ZXR", "王'五");
            // Only P1 is updated, so P2 keeps STATUS 0.
            Assert.Equal("0", Db.Query("select STATUS from WY_WLDPDEF where WLDPID='P2'").Rows[0][0]);
        }

        [Fact]
        public void LookupsOfPaymentMethodsCouponsStoresAndDepartments()
        {
            int cnt;
            // An empty code lists every method ordered by code 1, 2, 3. Page 2 of size 2 holds
            // only code 3, while cnt still counts all 3.
            Assert.Equal(new[] { "现金", "支票", "银行卡" }, Col(m.Get_SKFS(""), "NAME"));
            Assert.Equal(new[] { "支票" }, Col(m.Get_SKFS("2"), "NAME"));
            Assert.Equal(new[] { "3" }, Col(m.Get_SKFS_Page(2, 2, out cnt), "CODE"));
            Assert.Equal(3, cnt);

            Assert.Equal(new[] { "Q1", "Q2", "Q3" }, Col(m.Get_YHQ(), "YHQID"));
            // The name filter matches Q1 and Q3, expected in the order Q3, Q1, and cnt gives the 2
            // matches.
            Assert.Equal(new[] { "Q3", "Q1" }, Col(m.Get_YHQ(1, 10, "", "满减", out cnt), "YHQID"));
            Assert.Equal(2, cnt);
            Assert.Equal(new[] { "折扣券" }, Col(m.Get_YHQ(1, 10, "Q2", "", out cnt), "YHQMC"));
            // Unfiltered page 2 of size 2 holding Q1 alone fits ids in descending order: Q3 and Q2
            // on page 1, Q1 on page 2.
            Assert.Equal(new[] { "Q1" }, Col(m.Get_YHQ(2, 2, "", "", out cnt), "YHQID"));
            Assert.Equal(new[] { "Q2" }, Col(m.Get_YHQ("Q2"), "YHQID"));
            Assert.Equal(3, m.Get_YHQ("").Rows.Count);
            Assert.Single(m.checkIdRequest("Q1").Rows);
            Assert.Empty(m.checkIdRequest("Q9").Rows);

            // All three stores are listed for user 7, whatever their STATUS.
            Assert.Equal(new[] { "M1", "M2", "M3" }, Col(m.Get_FDList("7"), "FDBH"));
            // A null or empty id list gives null rather than an empty table. Of M1, M2 and M9,
            // only M1 comes back, since M2 has STATUS 0 and M9 does not exist.
            Assert.Null(m.Get_FDListInfo(null));
            Assert.Null(m.Get_FDListInfo(new List<string>()));
            Assert.Equal(new[] { "一店" }, Col(m.Get_FDListInfo(new List<string>() { "M1", "M2", "M9" }), "FDMC"));
            // An empty FDBH lists only store 1, the one with STATUS 1; store 2 with STATUS 0 gives
            // no rows.
            Assert.Equal(new[] { "1" }, Col(m.Get_FDMC(""), "FDBH"));
            Assert.Empty(m.Get_FDMC("2").Rows);
            Assert.Equal(new[] { "一部一组" }, Col(m.getBMShowData("1101"), "DEPT_NAME"));
            Assert.Equal(4, m.getBMShowData("").Rows.Count);
        }

        [Fact]
        public void CashDesksAndTodaysTakings()
        {
            // Both desks are stamped today and inserted out of order, so Get_SKT is expected to
            // sort them.
            Db.Exec("insert into SKT (SKTNO,GXSJ,SKY) values ('02',@p0,'李四'),('01',@p0,'张三')", DateTime.Today);
            Db.Exec("insert into STATION (STATION_ID,WKBS) values ('01','X'),('02','Y')");
            // Desk 01 has three sales today and one yesterday; desk 02 has one today.
            Db.Exec("insert into XSJL (SKTNO,JLBH,JZRQ,JYSJ) values ('01','1',@p0,@p1),('01','2',@p0,@p1),('01','3',@p0,@p1),('01','4',@p2,@p2),('02','1',@p0,@p1)",
                DateTime.Today, DateTime.Now, DateTime.Today.AddDays(-1));
            // Desk 01's takings today are cash 30+10=40 and cheque 20, a total of 60 over 3 sales.
            // Yesterday's 500 and desk 02's 99 must not count.
            Db.Exec("insert into XSJLM (SKTNO,JLBH,SKFS,SKJE) values ('01','1','1',30),('01','2','2',20),('01','3','1',10),('01','4','1',500),('02','1','1',99)");

            Assert.True(m.Check_SKT("01"));
            Assert.False(m.Check_SKT("09"));
            Assert.False(m.Check_SKT(""));
            // Only station 01 has its WKBS cleared.
            m.Update_STATION("01");
            Assert.Equal(new[] { "", "Y" }, Col(Db.Query("select WKBS from STATION order by STATION_ID"), "WKBS"));
            Assert.Equal(new[] { "01", "02" }, Col(m.Get_SKT(), "SKTNO"));
            // DT is expected to be the current time as an HHmm number, so it is bracketed by
            // readings taken before and after the call.
            int before = int.Parse(DateTime.Now.ToString("HHmm"));
            decimal dt = Convert.ToDecimal(m.Get_SKTZT().Rows[0]["DT"]);
            Assert.InRange(dt, before, int.Parse(DateTime.Now.ToString("HHmm")));
            // The names are the payment methods plus the labels for total and transaction count;
            // their order is not checked.
            Assert.Equal(new[] { "合计", "交易次数", "现金", "支票", "银行卡" }.OrderBy(n => n), Col(m.Get_NAME(), "NAME").OrderBy(n => n));

            DataTable skje = m.Get_SKJE("01");
            Assert.Equal(new[] { "60", "3", "40", "20" }, new[] { "合计", "交易次数", "现金", "支票" }
                .Select(n => Convert.ToDecimal(skje.Select("NAME='" + n + "'")[0]["SKJE"]).ToString("0")));
            // Bank card has no takings today, so only four rows come back.
            Assert.Equal(4, skje.Rows.Count);
            // An empty desk number gives a single total row with an empty SKJE.
            DataTable none = m.Get_SKJE("");
            Assert.Equal("合计", none.Rows[0]["NAME"]);
            Assert.Equal("", none.Rows[0]["SKJE"].ToString());
            Assert.Single(none.Rows);
            // SumSKJE is expected to give the same 60 as the total row.
            Assert.Equal(60m, Convert.ToDecimal(m.SumSKJE("01").Rows[0][0]));
        }

        /// <summary>
        /// 1101 (a QTBM department of p1's) sells goods A (category 0101, brand S1) in slot 9 of both days and in
        /// slot 10 of the comparison day only; 12 (outside p1's QTBM departments) sells goods B (0201, S2) on the day.
        /// </summary>
        void LoadSales()
        {
            Db.Exec("update SPFL set NAME=SPFLID");
            Db.Exec("insert into SPXX (SP_ID,SPFL,SB) values ('A','0101','S1'),('B','0201','S2')");
            Db.Exec("insert into SPSB (SBID,NAME) values ('S1','品牌一'),('S2','品牌二')");
            // The columns are date, DEPTID, goods, slot start, slot end, amount and count. On Day,
            // DEPTID 2 sells A for 100/2 in slot 9; on Before, it sells 60/1 in slot 9 and 30/1 in
            // slot 10; on Day, DEPTID 3 sells B for 50/1.
            Db.Exec("insert into REAL_XS_BMSDHZ (JZRQ,DEPTID,SP_ID,XSSD1,XSSD2,XSJE,XSBS) values (@p0,2,'A',9,10,100,2),(@p1,2,'A',9,10,60,1),"
                + "(@p1,2,'A',10,11,30,1),(@p0,3,'B',9,10,50,1)", Day, Before);
        }

        static string[] Figures(DataTable dt, string key)
        {
            // Each row becomes key:amount/count/comparison amount/comparison count, rounded to
            // whole numbers, for example 11:100/2/90/2.
            return dt.Rows.Cast<DataRow>().Select(r => r[key] + ":" + string.Join("/", new[] { "XSJE", "XSBS", "OLD_XSJE", "OLD_XSBS" }
                .Select(c => Convert.ToDecimal(r[c]).ToString("0")))).ToArray();
        }

        [Fact]
        public void SalesByDepartmentBesideTheComparisonDay()
        {
            LoadSales();
            // At level 1, department 1101 rolls up to 11: Day gives 100/2, and Before gives
            // 60+30=90 and 1+1=2. Department 12 sold nothing on Before, so its comparison figures
            // are 0.
            Assert.Equal(new[] { "11:100/2/90/2", "12:50/1/0/0" }, Figures(m.Get_MainSSXS(Day, Before, 1), "BMDM"));
            // Within 1101 by slot, slot 9 holds 100/2 against 60/1. Slot 10 exists only on Before,
            // so its current figures are 0; the ordinal sort puts 10 before 9.
            Assert.Equal(new[] { "10:0/0/30/1", "9:100/2/60/1" }, Figures(m.Get_ItemSSXS(Day, Before, "1101", 2), "XSSD1").OrderBy(s => s, StringComparer.Ordinal));
        }

        [Fact]
        public void SalesByCategoryAndBrandWithinTheUsersDepartments()
        {
            LoadSales();
            // User p1 sees only category 01, because B is sold by a department outside p1's. The
            // super user sees both categories, and p9 sees none.
            Assert.Equal(new[] { "01:100/2/90/2" }, Figures(m.Get_SPFLSSXS(Day, Before, "2", "p1"), "SPFL"));
            DataTable all = m.Get_SPFLSSXS(Day, Before, "2", "super");
            Assert.Equal(new[] { "01:100/2/90/2", "02:50/1/0/0" }, Figures(all, "SPFL"));
            Assert.Equal(new[] { "F1", "F3" }, Col(all, "SPFLMC"));
            Assert.Empty(m.Get_SPFLSSXS(Day, Before, "2", "p9").Rows);
            // Category 0101 at level 4 splits A's sales by slot, with the same figures as the
            // department view.
            Assert.Equal(new[] { "10:0/0/30/1", "9:100/2/60/1" }, Figures(m.Get_SPFLSSXS(Day, Before, "0101", "4", "p1"), "XSSD1").OrderBy(s => s, StringComparer.Ordinal));

            // Brand S1's totals match category 01, and the call with "0" lists both brand names.
            Assert.Equal(new[] { "S1:100/2/90/2" }, Figures(m.Get_SPPPSSXS(Day, Before, "p1"), "SPSB"));
            Assert.Equal(new[] { "品牌一", "品牌二" }, Col(m.Get_SPPPSSXS(Day, Before, "0"), "SPSBMC"));
            Assert.Equal(new[] { "10:0/0/30/1", "9:100/2/60/1" }, Figures(m.Get_SPPPSSXS(Day, Before, "S1", "p1"), "XSSD1").OrderBy(s => s, StringComparer.Ordinal));
            // S2 is sold only by department 12, outside p1's departments, so p1 gets no rows.
            Assert.Empty(m.Get_SPPPSSXS(Day, Before, "S2", "p1").Rows);
        }
    }
}
