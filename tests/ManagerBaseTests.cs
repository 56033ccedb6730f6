/*
 * Exercises ManagerBase against a real database through a TestManager subclass, covering saving,
 * deleting, reading and paging objects, status rules, transactions, helper functions, input
 * checks, date period checks, store licensing and print logs. Each test takes a fresh manager from
 * BaseClass and checks results by querying TEST_BILL, DJZT and INFOCHANGE directly through Db. The
 * constructor resets the table before every test, so tests depend only on the three seeded rows.
 * Tests that need other settings or a web request run their body in a separate app domain through
 * Settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using BrireTo.Order.Manager.Manager_Base;
using BrireTo.Order.Model;
using DataProvider;
using Xunit;

namespace BrireTo.Order.Manager.Tests
{
    /// <summary>
    /// Maps the class to TEST_BILL. JLBH is the key that the manager's lookups, updates and deletes
    /// match on.
    /// </summary>
    [ModelDescription(TableName = "TEST_BILL")]
    public class BillInfo
    {
        [PrimaryKey]
        public string JLBH { get; set; }
        public string MC { get; set; }
        public string STATUS { get; set; }
        public decimal JE { get; set; }
    }

    /// <summary>
    /// Used as the dynamic items passed to check_rqlx. KEY names a period in the messages, and KSRQ
    /// and JSRQ are its start and end.
    /// </summary>
    public class Period
    {
        public string KEY { get; set; }
        public DateTime KSRQ { get; set; }
        public DateTime JSRQ { get; set; }
    }

    /// <summary>
    /// A manager of the tests' own, for ManagerBase's protected calls.
    /// </summary>
    class TestManager : ManagerBase
    {
        internal TestManager(IDataProvider dataProvider) : base(dataProvider) { }
        public string Rq(string zd) { return check_rq(zd, "日期"); }
        public string Required(string zd) { return check_required(zd, "名称"); }
        public string Required(Array zd) { return check_required(zd, "明细"); }
        /// <summary>
        /// With qj set to true, detail periods only have to lie inside the contract range. Without
        /// it, their first start and last end must equal the contract's dates, as DatePeriodChecks
        /// shows.
        /// </summary>
        public string Rqlx(string ksrq, string jsrq, List<dynamic> list, bool qj) { return check_rqlx(ksrq, jsrq, "合同", list, "明细", qj); }
        public string Rqlx(string ksrq, string jsrq, List<dynamic> list) { return check_rqlx(ksrq, jsrq, "合同", list, "明细"); }
        public DataTable License(DataTable dt) { return LicenseFd(dt); }
    }

    public class ManagerBaseTests
    {
        /// <summary>
        /// Its PERSON_NAME is what SaveMain writes into INFOCHANGE.PERSON_NAME.
        /// </summary>
        static readonly XTCZYInfo User = new XTCZYInfo() { PERSON_ID = "7", PERSON_NAME = "张三" };

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with rows 101, 102 and
        /// 103, with STATUS 1, 2 and 3 and JE 5, 6 and 7. It also starts with no M1 rows in DJZT or
        /// INFOCHANGE.
        /// </summary>
        public ManagerBaseTests()
        {
            Db.Exec("create table if not exists TEST_BILL (JLBH varchar2(20) primary key, MC varchar2(64), STATUS varchar2(10), JE number(12,2))");
            Db.Exec("delete from TEST_BILL");
            Db.Exec("delete from DJZT where MSGID='M1'");
            Db.Exec("delete from INFOCHANGE where MSGID='M1'");
            Db.Exec("insert into TEST_BILL (JLBH,MC,STATUS,JE) values ('101','甲','1',5),('102','乙','2',6),('103','丙','3',7)");
        }

        /// <summary>
        /// Each call asks BaseClass for a new manager on the BFAPP provider, so a test holds no
        /// state between calls unless it keeps the instance.
        /// </summary>
        static TestManager Manager()
        {
            return (TestManager)BaseClass.GetManager(typeof(TestManager), BaseClass.GetDataprovider(DbConnection.BFAPP));
        }

        /// <summary>
        /// Returns null when the row is gone, which the tests use to assert a delete or an aborted
        /// insert.
        /// </summary>
        static string Mc(string jlbh)
        {
            DataTable dt = Db.Query("select MC from TEST_BILL where JLBH=@p0", jlbh);
            return dt.Rows.Count == 0 ? null : dt.Rows[0][0].ToString();
        }

        [Fact]
        public void SaveMainUpdatesOrInsertsAndRecordsTheChange()
        {
            string jlbh = "";
            // Type "0" with the existing key 101 updates MC in place and returns the key through
            // jlbh. It writes one INFOCHANGE row holding the old and new values.
            Assert.True(Manager().SaveMain("0", new BillInfo() { JLBH = "101", MC = "改", STATUS = "0" }, "M1", User, ref jlbh));
            Assert.Equal("101", jlbh);
            Assert.Equal("改", Mc("101"));
            DataRow change = Db.Query("select * from INFOCHANGE where MSGID='M1' and JLBH='101'").Rows[0];
            Assert.Equal("0", change["CL_TYPE"]);
            Assert.Contains("甲", change["OLD_VALUE"].ToString());
            Assert.Contains("改", change["NEW_VALUE"].ToString());
            Assert.Equal("张三", change["PERSON_NAME"]);

            // The short overload takes no MSGID and no ref key, yet it still inserts a key that
            // does not exist yet.
            Assert.True(Manager().SaveMain("0", new BillInfo() { JLBH = "104", MC = "新" }, User));
            Assert.Equal("新", Mc("104"));
        }

        [Fact]
        public void LongSaveMainRegistersNoSavedBillAgainAndDeleteListRemovesIt()
        {
            string jlbh = "";
            // The long overload saves the change and logs one INFOCHANGE row, but it adds no DJZT
            // row for the bill.
            Assert.True(Manager().SaveMain("0", new BillInfo() { JLBH = "102", MC = "丁" }, null, "M1", "G1", "3", "9", "J1", User, ref jlbh));
            Assert.Equal("丁", Mc("102"));
            Assert.Empty(Db.Query("select * from DJZT where MSGID='M1' and JLBH='102'").Rows);
            Assert.Single(Db.Query("select * from INFOCHANGE where MSGID='M1' and JLBH='102'").Rows);

            // Seeds a DJZT row for 101 so that DeleteList has a status row under M1 to clear along
            // with both bills.
            Db.Exec("insert into DJZT (MSGID,JLBH,ZT) values ('M1','101','00000101')");
            Assert.True(Manager().DeleteList("M1", new List<object>() { new BillInfo() { JLBH = "101" }, new BillInfo() { JLBH = "102" } }, User));
            Assert.Null(Mc("101"));
            Assert.Null(Mc("102"));
            Assert.Empty(Db.Query("select * from DJZT where MSGID='M1'").Rows);
        }

        [Fact]
        public void DeleteInfoRemovesTheRowAndRecordsIt()
        {
            Assert.True(Manager().DeleteInfo(new BillInfo() { JLBH = "102" }, User));
            Assert.Null(Mc("102"));
            // The short DeleteInfo overload has no MSGID, so nothing is logged under M1.
            Assert.Empty(Db.Query("select * from INFOCHANGE where MSGID='M1'").Rows);
            // With "-1" and M1, the deletion is logged with the old row in OLD_VALUE and the text
            // "null" in NEW_VALUE.
            Assert.True(Manager().DeleteInfo("-1", "M1", new BillInfo() { JLBH = "103" }, User));
            Assert.Null(Mc("103"));
            DataRow change = Db.Query("select * from INFOCHANGE where MSGID='M1' and JLBH='103'").Rows[0];
            Assert.Contains("丙", change["OLD_VALUE"].ToString());
            Assert.Equal("null", change["NEW_VALUE"]);
        }

        [Fact]
        public void ReadingAndWritingObjects()
        {
            TestManager m = Manager();
            Assert.Equal(new[] { "101", "102", "103" }, m.GetObjectList(new BillInfo()).ConvertAll(b => b.JLBH));
            // Page 2 with page size 2 over three rows leaves only 103.
            Assert.Equal(new[] { "103" }, m.GetObjectList(2, 2, new BillInfo()).ConvertAll(b => b.JLBH));
            // Non-null properties act as filters, so STATUS "2" matches row 102 only.
            Assert.Equal(1, m.GetListCnt(new BillInfo() { STATUS = "2" }));
            // Filtering works on any set property, not just the key: MC "乙" finds 102 with JE 6.
            Assert.Equal(6m, m.GetObject(new BillInfo() { MC = "乙" }).JE);
            Assert.Null(m.GetObject(new BillInfo() { JLBH = "999" }));
            Assert.True(m.IsExistObject(new BillInfo() { JLBH = "101" }));
            Assert.False(m.IsExistObject(new BillInfo() { JLBH = "999" }));
            Assert.Equal(1, m.InsertObject(new BillInfo() { JLBH = "105", MC = "戊" }));
            Assert.Equal(1, m.UpdateObject(new BillInfo() { JLBH = "105", MC = "己" }));
            Assert.Equal("己", Mc("105"));
            Assert.Equal(1, m.DeleteObject(new BillInfo() { JLBH = "105" }));
            Assert.Null(Mc("105"));

            string jlbh;
            // Only the primary key survives in the returned search object, and it is also handed
            // back through jlbh. MC goes back to null and JE goes back to 0.
            BillInfo search = m.GetSearchObject(new BillInfo() { JLBH = "101", MC = "甲", JE = 5 }, out jlbh);
            Assert.Equal("101", jlbh);
            Assert.Equal("101", search.JLBH);
            Assert.Null(search.MC);
            Assert.Equal(0m, search.JE);
        }

        [Fact]
        public void ConvertToModelConvertsTypesAndLeavesDbNull()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("JLBH", typeof(int));
            dt.Columns.Add("MC");
            dt.Columns.Add("JE", typeof(string));
            dt.Rows.Add(7, DBNull.Value, "12.5");
            // Values are converted to the property types: an int column becomes the string "7" and
            // the text "12.5" becomes a decimal. A DBNull leaves the property at its default.
            BillInfo bill = Manager().ConvertToModel<BillInfo>(dt)[0];
            Assert.Equal("7", bill.JLBH);
            Assert.Null(bill.MC);
            Assert.Equal(12.5m, bill.JE);
        }

        [Fact]
        public void StatusRulesForEachAction()
        {
            TestManager m = Manager();
            string status = null;
            // The overload without an action returns the row's STATUS. For a missing row it
            // returns false and sets status to "".
            Assert.True(m.IsExistRturnStatus(new BillInfo() { JLBH = "102" }, ref status));
            Assert.Equal("2", status);
            Assert.False(m.IsExistRturnStatus(new BillInfo() { JLBH = "999" }, ref status));
            Assert.Equal("", status);

            // An empty message must come with true and any message with false. The helper asserts
            // this for every case before returning the text.
            Func<string, string, string> msg = (jlbh, type) =>
            {
                string text = null;
                bool ok = m.IsExistRturnStatus(new BillInfo() { JLBH = jlbh }, type, ref text);
                Assert.Equal(ok, text == "");
                return text;
            };
            // Row 101 has STATUS 1, which blocks save, delete and a second DJ_Exec but still
            // allows DJ_Qd.
            Assert.Equal("该单据已审核,不能修改保存。", msg("101", DjHandle.DJ_Save));
            Assert.Equal("该单据已审核,不能删除。", msg("101", DjHandle.DJ_Del));
            Assert.Equal("该单据已审核,不能再次审核。", msg("101", DjHandle.DJ_Exec));
            Assert.Equal("", msg("101", DjHandle.DJ_Qd));
            // Row 102 has STATUS 2, which blocks a second DJ_Qd but allows DJ_Exec. Row 103 has
            // STATUS 3, which blocks DJ_Zz but allows save.
            Assert.Equal("该单据已启动,不能再次启动。", msg("102", DjHandle.DJ_Qd));
            Assert.Equal("", msg("102", DjHandle.DJ_Exec));
            Assert.Equal("该单据已终止,不能再次终止。", msg("103", DjHandle.DJ_Zz));
            Assert.Equal("", msg("103", DjHandle.DJ_Save));
            // A missing row gets a message specific to each action.
            Assert.Equal("该单据不存在或已被删除,不能保存。", msg("999", DjHandle.DJ_Save));
            Assert.Equal("该单据已删除,不能再次删除。", msg("999", DjHandle.DJ_Del));
            Assert.Equal("该单据已删除,不能审核。", msg("999", DjHandle.DJ_Exec));
            Assert.Equal("该单据已删除,不能启动。", msg("999", DjHandle.DJ_Qd));
            Assert.Equal("该单据已删除,不能启动。", msg("999", DjHandle.DJ_Zz));
            // An action code outside the DjHandle cases used above still returns false for a
            // missing row.
            Assert.False(m.IsExistRturnStatus(new BillInfo() { JLBH = "999" }, "9", ref status));
        }

        [Fact]
        public void AbortUndoesCommitKeeps()
        {
            TestManager m = Manager();
            m.BeginTransaction();
            m.InsertObject(new BillInfo() { JLBH = "201", MC = "x" });
            m.AbortTransaction();
            Assert.Null(Mc("201"));
            m.BeginTransaction(30, IsolationLevel.ReadCommitted);
            m.InsertObject(new BillInfo() { JLBH = "202", MC = "y" });
            // The insert is not committed yet, so Mc, which reads through Db rather than the
            // manager's transaction, cannot see it.
            Assert.Null(Mc("202"));
            m.CommitTransaction();
            Assert.Equal("y", Mc("202"));
        }

        [Fact]
        public void TestModelTurnsTransactionsOff()
        {
            // Runs in a separate app domain where testmodel is TRUE. In that setting the abort
            // leaves the insert in place, so the row is already there.
            Settings.With("testmodel", "TRUE", () =>
            {
                TestManager m = Manager();
                m.BeginTransaction(30);
                m.InsertObject(new BillInfo() { JLBH = "203", MC = "z" });
                m.AbortTransaction();
                Assert.Equal("z", Mc("203"));
            });
        }

        [Fact]
        public void Helpers()
        {
            TestManager m = Manager();
            // Each Chinese character is reduced to one capital initial, ASCII letters and digits
            // pass through, and the space in the second case is dropped.
            Assert.Equal("ZGA1", m.GetPYM("中国A1"));
            Assert.Equal("ZHRMG", m.GetPYM("中华 人民共和国"));
            // "1,2" counts as true while "1,0", a plain number and a non-numeric string all give
            // false.
            Assert.True(m.isZero("1,2"));
            Assert.False(m.isZero("1,0"));
            Assert.False(m.isZero("3858"));
            Assert.False(m.isZero("a"));
            // With the pattern "22222", a two-character code gives level 0 and a six-character
            // code gives level 2. A three-character code that does not fit the segments gives -2.
            Assert.Equal(0, m.GetLevelByCode("01", "22222"));
            Assert.Equal(2, m.GetLevelByCode("010203", "22222"));
            Assert.Equal(-2, m.GetLevelByCode("012", "22222"));
        }

        [Fact]
        public void Checks()
        {
            TestManager m = Manager();
            // An empty date passes. An impossible month or day gives the label followed by
            // "日期不是有效的日期格式</br>".
            Assert.Equal("", m.Rq(""));
            Assert.Equal("", m.Rq("2026-12-14"));
            Assert.Equal("日期不是有效的日期格式</br>", m.Rq("2026-13-40"));
            Assert.Equal("名称必输</br>", m.Required(""));
            Assert.Equal("", m.Required("x"));
            // An array counts as missing when it is empty, so new int[0] fails and a one-element
            // array passes.
            Assert.Equal("明细必输</br>", m.Required(new int[0]));
            Assert.Equal("", m.Required(new[] { 1 }));
        }

        static Period P(string key, string ks, string js)
        {
            return new Period() { KEY = key, KSRQ = DateTime.Parse(ks), JSRQ = DateTime.Parse(js) };
        }

        /// <summary>
        /// Builds expected dates in the current culture's short date form, which is how the
        /// messages render them.
        /// </summary>
        static string D(string date)
        {
            return DateTime.Parse(date).ToShortDateString();
        }

        [Fact]
        public void DatePeriodChecks()
        {
            TestManager m = Manager();
            // An empty detail list with valid contract dates passes.
            Assert.Equal("", m.Rqlx("2026-01-01", "2026-12-31", new List<dynamic>()));
            Assert.Equal("合同的开始日期不能为空或格式不正确", m.Rqlx("", "2026-12-31", new List<dynamic>() { P("A", "2026-01-01", "2026-12-31") }));
            Assert.Equal("合同的结束日期不能为空或格式不正确", m.Rqlx("2026-01-01", "x", new List<dynamic>() { P("A", "2026-01-01", "2026-12-31") }));
            // Periods are accepted in any order: B listed before A still forms one unbroken year.
            Assert.Equal("", m.Rqlx("2026-01-01", "2026-12-31", new List<dynamic>() { P("B", "2026-07-01", "2026-12-31"), P("A", "2026-01-01", "2026-06-30") }));
            // The gap runs from the day after A ends to the day before B starts: 06-30 and 07-10
            // give 07-01 to 07-09.
            Assert.Equal("明细中,A与B之间有未定义的时间段:" + D("2026-07-01") + "到" + D("2026-07-09") + "</br>",
                m.Rqlx("2026-01-01", "2026-12-31", new List<dynamic>() { P("A", "2026-01-01", "2026-06-30"), P("B", "2026-07-10", "2026-12-31") }));
            // The overlap runs from B's start to A's end: 06-20 to 06-30.
            Assert.Equal("明细中,A与B有重复定义的时间段:" + D("2026-06-20") + "到" + D("2026-06-30") + "</br>",
                m.Rqlx("2026-01-01", "2026-12-31", new List<dynamic>() { P("A", "2026-01-01", "2026-06-30"), P("B", "2026-06-20", "2026-12-31") }));
            // Both mismatches are reported, each ending in </br>, and the two messages are joined
            // in the order start then end.
            Assert.Equal("明细开始日期" + D("2026-02-01") + "与合同开始日期" + D("2026-01-01") + "不匹配</br>明细结束日期" + D("2026-11-30") + "与合同结束日期" + D("2026-12-31") + "不匹配</br>",
                m.Rqlx("2026-01-01", "2026-12-31", new List<dynamic>() { P("A", "2026-02-01", "2026-11-30") }));
            Assert.Equal("", m.Rqlx("2026-01-01", "2026-12-31", new List<dynamic>() { P("A", "2026-02-01", "2026-11-30") }, true));
            // With qj, a start before the contract start gives a single out-of-range message
            // instead of the mismatch messages.
            Assert.Equal("明细日期不在合同开始日期" + D("2026-01-01") + "结束日期" + D("2026-12-31") + "区间内</br>",
                m.Rqlx("2026-01-01", "2026-12-31", new List<dynamic>() { P("A", "2025-12-01", "2026-11-30") }, true));
        }

        [Fact]
        public void LicenceServerRefusesSoNoStoreIsLicensed()
        {
            // LicenseFd reads from HttpContext and Web.config, so it runs in a web-app domain with
            // a request carrying the cookie C001.
            Settings.InWebApp(() =>
            {
                TestManager m = Manager();
                DataTable stores = new DataTable();
                stores.Columns.Add("FDBH");
                stores.Columns.Add("FDMC");
                stores.Rows.Add("1", "一店");
                Settings.Request("", "C001");
                DataTable licensed = m.License(stores);
                Assert.Empty(licensed.Rows);
                // The result keeps the input columns in order even when no store is returned.
                Assert.Equal(new[] { "FDBH", "FDMC" }, new[] { licensed.Columns[0].ColumnName, licensed.Columns[1].ColumnName });
            });
        }

        [Fact]
        public void SavePrintLogWritesTheRowOrReportsTheFailure()
        {
            Db.Exec("delete from PRINT_LOG where ID='P1'");
            // SavePrintLog lives on WYlibManager, which is obtained the same way as TestManager.
            WYlibManager m = (WYlibManager)BaseClass.GetManager(typeof(WYlibManager), BaseClass.GetDataprovider(DbConnection.BFAPP));
            string msg;
            Assert.True(m.SavePrintLog(new PRINT_LOGInfo() { ID = "P1", JLBH = "101", PERSON_ID = "7", PRINT_TIME = DateTime.Now }, out msg));
            Assert.Equal("101", Db.Query("select JLBH from PRINT_LOG where ID='P1'").Rows[0][0]);
            TextWriter error = Console.Error;
            StringWriter log = new StringWriter();
            // Console.Error is redirected so the failure message can be checked, and the finally
            // block restores it for the other tests.
            Console.SetError(log);
            try
            {
                // Reusing ID P1 makes the insert fail. The test expects the database error in msg
                // and the text "保存打印记录" on stderr.
                Assert.False(m.SavePrintLog(new PRINT_LOGInfo() { ID = "P1" }, out msg));
            }
            finally
            {
                Console.SetError(error);
            }
            Assert.Contains("Duplicate", msg);
            Assert.Contains("保存打印记录", log.ToString());
        }
    }
}
