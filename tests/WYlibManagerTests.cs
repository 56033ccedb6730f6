/*
 * Exercises queries on WYlibManager and jxcManager against one fixed set of rows, asserting the
 * exact rows, joined strings and counts each query returns. PropertyRows.Load empties 25 tables
 * and inserts the shared data. Each test class calls it in its constructor, and xUnit builds a new
 * instance per test, so every test starts from the same rows no matter the run order. Results are
 * compared as string arrays from PropertyRows.Column, so row order is part of every expectation.
 */
using System;
using System.Data;
using System.Linq;
using BrireTo.Order.Manager.Manager_Base;
using Xunit;

namespace BrireTo.Order.Manager.Tests
{
    /// <summary>
    /// The rows of the property-management tests.
    /// </summary>
    static class PropertyRows
    {
        /// <summary>
        /// Deletes every listed table before inserting, so rows left by an earlier test or run
        /// never add to the expected counts; the table list and the inserts must stay in step when
        /// a table is added.
        /// </summary>
        public static void Load()
        {
            foreach (string table in new[] { "BFCONFIG", "WY_DPSXDEF", "WY_DYLXDEF", "HT", "WLDW", "WY_WLDW", "FKFS", "WY_WLDPDEF", "WY_WLDPITEM",
                "WY_SFXMDEF", "WY_NYJLSB", "CZYGROUP_SFXMQX", "XTCZYGRP", "FDDEF", "WY_XSDD", "XTCZY_XSDDQX", "CZYGROUP_XSDDQX", "BM",
                "XTCZY_BMQX", "CZYGROUP_BMQX", "WY_SHOPITEM", "SPFL", "HT_SPFL", "RYXX", "FRDEF" })
            {
                Db.Exec("delete from " + table);
            }
            // Rows that exist only to test an edge case are noted where they are inserted; other
            // values are the ones the assertions below read back.
            Db.Exec("insert into BFCONFIG (JLBH,CUR_VAL) values ('T1','v1')");
            Db.Exec("insert into WY_DPSXDEF (ID,MC,LX) values ('1','临街','0'),('2','内铺','1')");
            Db.Exec("insert into WY_DYLXDEF (ID,NAME,ZCTJBJ,MJLX,GLLX,DYLX) values ('1','摊位A','1','0','0','0'),('2','场地B','0','1','0','1'),('3','其他','0','0','0','2')");
            Db.Exec("insert into HT (HTH,HTDM,GHDWDM,HTYXQ_START,HTYXQ_END) values ('H1','D1','W1','2026-01-01','2026-12-31')");
            Db.Exec("insert into WLDW (CODE,NAME) values ('W1','往来一'),('W2','往来二')");
            Db.Exec("insert into WY_WLDW (CODE,WLDWYE) values ('W1',100.5)");
            // Codes are inserted out of order ('2' before '1') so ShowFKFS is expected to return
            // them sorted by CODE, not by insert order.
            Db.Exec("insert into FKFS (CODE,NAME) values ('2','支票'),('1','现金')");
            // P2 has no WY_WLDPITEM row, which is why Get_WLDPByHTH("H1", "P2") is expected to be
            // empty.
            Db.Exec("insert into WY_WLDPDEF (WLDPID,WLDPDM,WLDPMC,FDBH,STATUS,GTXS) values ('P1','DP01','一号铺','1','1','0'),('P2','DP02','二号铺','1','0','1')");
            Db.Exec("insert into WY_WLDPITEM (HTH,INX,SHOPID,WLDPID,KSRQ,JSRQ,ZJMJ,WYMJ) values ('H1',1,'S1','P1','2026-01-01','2026-06-30',10,12)");
            Db.Exec("insert into WY_SFXMDEF (SFXMID,SFXMMC,SFXMLB) values (1001,'水费','0'),(1002,'租金','1'),(1006,'现金','2')");
            Db.Exec("insert into WY_NYJLSB (NYJLSBDM,NYJLSBMC,NYSFDJ,SFXMID) values ('N1','水表',2.5,1001),('N2','电表',1.2,1001),('N3','燃气表',3,1002)");
            // Only group G1 is granted a fee item (1002), and p1 is put in G1 on the next line, so
            // p1 sees just that one item while "super" and "0" see all three.
            Db.Exec("insert into CZYGROUP_SFXMQX (ID,SFXMID) values ('G1',1002)");
            Db.Exec("insert into XTCZYGRP (GROUPID,PERSON_ID) values ('G1','p1')");
            Db.Exec("insert into FDDEF (FDBH,FDMC) values ('1','一店'),('2','二店')");
            // XSDDDM grows by three characters per level and XSDDJC holds the level, e.g. X4
            // "001001001001" is level 4 under X3 "001001001"; X5 is the only row of store '2'.
            Db.Exec("insert into WY_XSDD (XSDDID,XSDDDM,XSDDMC,XSDDJC,BJ_MJ,FDBH,XSDDBM) values ('X1','001','百货',1,'0','1','B1'),"
                + "('X2','001001','女装',2,'0','1','B2'),('X3','001001001','上衣',3,'0','1','B3'),('X4','001001001001','T恤',4,'1','1','B4'),('X5','002','食品',1,'1','2','B5')");
            Db.Exec("insert into XTCZY_XSDDQX (PERSON_ID,XSDDID) values ('p2','X5')");
            Db.Exec("insert into CZYGROUP_XSDDQX (ID,XSDDID) values ('G1','X2')");
            // Department codes nest the same way by prefix ("1101" under "11"); DEPT_TYPE 0 and 1
            // separate the QTBM and GZXS lists in PermissionLists.
            Db.Exec("insert into BM (DEPTID,BMDM,DEPT_NAME,DEPT_TYPE,BMJB,FDBH) values (0,'0','全部',null,0,'0'),(1,'11','一部',0,1,'1'),(2,'1101','一部一组',0,2,'1'),(3,'12','二部',1,1,'2')");
            Db.Exec("insert into XTCZY_BMQX (PERSON_ID,DEPTID) values ('p1',2)");
            Db.Exec("insert into CZYGROUP_BMQX (ID,DEPTID) values ('G1',3)");
            Db.Exec("insert into WY_SHOPITEM (HTH,DEPTID) values ('H1',2)");
            Db.Exec("insert into SPFL (SPFLID,SPFL) values ('F1','01'),('F2','0101'),('F3','02')");
            Db.Exec("insert into HT_SPFL (HTH,SPFL) values ('H1','0101')");
            // R00 has PERSON_ID 0 and every GET_RYXX result leaves it out, so the unfiltered count
            // is 3, not 4.
            Db.Exec("insert into RYXX (RYDM,PERSON_ID,PERSON_NAME,PYM,DEPTID,WORK_TYPE) values ('R00',0,'系统','XT','1','1'),('R01',1,'王五','WW','1','1'),"
                + "('R02',2,'赵六','ZL','2','2'),('R03',3,'王七','WQ','1','2')");
            // '42' is inserted twice and '1234567' has seven digits, so GET_FR is expected to
            // collapse the duplicate and return exactly six characters for each id.
            Db.Exec("insert into FRDEF (FRID,NAME) values ('42','甲厂'),('7','乙厂'),('42','甲厂'),('1234567','丙厂')");
        }

        /// <summary>
        /// Turns one column into strings via ToString, so numbers such as SFXMID 1001 compare as
        /// "1001" and a DBNull cell becomes "".
        /// </summary>
        public static string[] Column(DataTable dt, string name)
        {
            return dt.Rows.Cast<DataRow>().Select(r => r[name].ToString()).ToArray();
        }
    }

    public class WYlibManagerTests
    {
        readonly WYlibManager m;

        public WYlibManagerTests()
        {
            PropertyRows.Load();
            // The manager is built through BaseClass.GetManager on the BFAPP provider, the same
            // route the jxcManager tests use.
            m = (WYlibManager)BaseClass.GetManager(typeof(WYlibManager), BaseClass.GetDataprovider(DbConnection.BFAPP));
        }

        static string[] Col(DataTable dt, string name)
        {
            return PropertyRows.Column(dt, name);
        }

        [Fact]
        public void SettingsAndRawQueries()
        {
            Assert.Equal("v1", m.Get_XTCS("T1"));
            Assert.Null(m.Get_XTCS("T9"));
            // An empty key yields null, the same as a key with no BFCONFIG row.
            Assert.Null(m.Get_XTCS(""));
            Assert.Equal("1", m.GetSqlData("select 1 from dual").Rows[0][0].ToString());
        }

        [Fact]
        public void PropertyArchive()
        {
            // The argument filters on LX, not ID: "1" returns the row whose LX is '1' (ID '2'),
            // not the row with ID '1'.
            Assert.Equal(new[] { "内铺" }, Col(m.Get_WYDPCX("1"), "MC"));
            Assert.Equal(2, m.Get_WYDPCX("").Rows.Count);
            Assert.Equal(new[] { "1", "2" }, Col(m.Get_WYDYLX("0,1"), "ID"));
            // A quoted list and a bare list must give the same rows.
            Assert.Equal(new[] { "1", "2" }, Col(m.Get_WYDYLX("'0','1'"), "ID"));
            Assert.Equal(3, m.Get_WYDYLX(null).Rows.Count);
            // TWLX is text the query produces; neither label is among the inserted columns.
            Assert.Equal(new[] { "摊位", "临时产地" }, Col(m.Get_WYDYLX_JRZJ("'1',0"), "TWLX"));
            Assert.Equal(3, m.Get_WYDYLX_JRZJ("").Rows.Count);

            Assert.Equal(new[] { "往来一" }, Col(m.Get_HTXX("H1", ""), "WLDW_NAME"));
            Assert.Equal(new[] { "H1" }, Col(m.Get_HTXX("", "D1"), "HTH"));
            Assert.Empty(m.Get_HTXX("H9", "").Rows);
            Assert.Equal(new[] { "现金", "支票" }, Col(m.ShowFKFS(), "NAME"));
            // The balance 100.5 comes back as text with two decimals, and a partner with no
            // WY_WLDW row gives "" rather than null.
            Assert.Equal("100.50", m.GetWLDWYE("W1"));
            Assert.Equal("", m.GetWLDWYE("W2"));
            Assert.Equal("W2", m.Get_WLDWID("往来二"));
            Assert.Equal("", m.Get_WLDWID("往来九"));
            Assert.Equal("", m.Get_WLDWID(""));

            Assert.Equal(new[] { "DP01" }, Col(m.Get_WLDPDEFDM("P1"), "WLDPDM"));
            Assert.Equal(2, m.Get_WLDPDEFDM("").Rows.Count);
            Assert.Equal(new[] { "P2" }, Col(m.Get_WLDPID("DP02"), "WLDPID"));
            Assert.Equal(new[] { "P1", "P2" }, Col(m.Get_WLDPID(""), "WLDPID"));
            // The second argument excludes a shop, so asking for "DP01" while excluding P1 (its
            // own id) leaves nothing.
            Assert.Equal(new[] { "P2" }, Col(m.Get_WLDPID("", "P1"), "WLDPID"));
            Assert.Empty(m.Get_WLDPID("DP01", "P1").Rows);
            Assert.Equal(new[] { "一号铺" }, Col(m.Get_ONEWLDP_JCB("P1", ""), "WLDPMC"));
            Assert.Equal(new[] { "1" }, Col(m.Get_ONEWLDP("", "DP02"), "GTXS"));
            DataTable items = m.Get_WLDPByHTH("H1", "");
            // Dates come back as date-only text, which the Column comparison depends on.
            Assert.Equal(new[] { "2026-01-01" }, Col(items, "KSRQ"));
            Assert.Equal(new[] { "2026-06-30" }, Col(items, "JSRQ"));
            Assert.Equal(new[] { "DP01" }, Col(items, "WLDPDM"));
            Assert.Empty(m.Get_WLDPByHTH("", "").Rows);
            Assert.Empty(m.Get_WLDPByHTH("H1", "P2").Rows);
        }

        [Fact]
        public void EnergyDevicesAndFeeItems()
        {
            int cnt;
            Assert.Equal(new[] { "水费" }, Col(m.GetNYSBLX(10, 1, "N1", "", "", out cnt), "SFXMMC"));
            Assert.Equal(3, m.GetNYSBLX(10, 1, "", "表", "", out cnt).Rows.Count);
            Assert.Equal(new[] { "N3" }, Col(m.GetNYSBLX(10, 1, "", "", "租", out cnt), "NYJLSBDM"));
            // Page size 2, page 2 of three matches holds only the third row; cnt still reports the
            // full total of 3.
            Assert.Single(m.GetNYSBLX(2, 2, "", "", "", out cnt).Rows);
            Assert.Equal(3, cnt);
            // An unmatched code must reset cnt to 0, unlike GET_RYXX, which leaves it untouched.
            m.GetNYSBLX(10, 1, "N9", "", "", out cnt);
            Assert.Equal(0, cnt);

            Assert.Equal(new[] { "1002" }, Col(m.GetSFXM1(" and SFXMLB='1'"), "SFXMID"));
            Assert.Equal(new[] { "1001", "1002", "1006" }, Col(m.GetSFXM1(""), "SFXMID"));
            Assert.Equal(new[] { "1002" }, Col(m.GetSFXM(10, 1, "1", "", "", "", "", out cnt), "SFXMID"));
            Assert.Equal(new[] { "1001", "1002" }, Col(m.GetSFXM(10, 1, "", "1001,1002", "", "", "", out cnt), "SFXMID"));
            Assert.Equal(new[] { "1002" }, Col(m.GetSFXM(10, 1, "", "", "租", "", "", out cnt), "SFXMID"));
            Assert.Equal(new[] { "1002", "1006" }, Col(m.GetSFXM(10, 1, "", "", "", "1002,1006", "", out cnt), "SFXMID"));
            // "xj" is expected to keep 1001 and 1002 and drop 1006.
            Assert.Equal(new[] { "1001", "1002" }, Col(m.GetSFXM(10, 1, "", "", "", "", "xj", out cnt), "SFXMID"));
            Assert.Equal(new[] { "1006" }, Col(m.GetSFXM(2, 2, "", "", "", "", "", out cnt), "SFXMID"));
            Assert.Equal(3, cnt);

            Assert.Equal(3, m.Get_SfxmByCzyqx("super").Rows.Count);
            Assert.Equal(3, m.Get_SfxmByCzyqx("0").Rows.Count);
            Assert.Equal(new[] { "租金" }, Col(m.Get_SfxmByCzyqx("p1"), "SFXMMC"));
        }

        [Fact]
        public void SalesCategories()
        {
            DataTable all = m.Get_WY_XSDD1();
            Assert.Equal(new[] { "001", "001001", "001001001", "001001001001", "002" }, Col(all, "XSDDDM"));
            Assert.Equal(new[] { "一店", "一店", "一店", "一店", "二店" }, Col(all, "FDMC"));
            Assert.Equal(new[] { "B3" }, Col(m.Get_WY_XSDDInfo("X4"), "XSDDBM_PAR"));
            // X2 has a parent row (X1), yet XSDDBM_PAR is expected to be DBNull, unlike X4, which
            // gets B3.
            Assert.Equal(DBNull.Value, m.Get_WY_XSDDInfo("X2").Rows[0]["XSDDBM_PAR"]);
            Assert.Equal(new[] { "二店" }, Col(m.Get_WY_XSDDCYInfo("X5"), "FDMC"));
            Assert.Equal(5, m.Get_WY_XSDD("0").Rows.Count);
            // p1's only grant is X2 through G1; the result holds X2 and its descendants but not
            // its parent "001".
            Assert.Equal(new[] { "001001", "001001001", "001001001001" }, Col(m.Get_WY_XSDD("p1"), "XSDDDM"));
            Assert.Empty(m.Get_WY_XSDD("p9").Rows);
        }

        [Fact]
        public void PermissionLists()
        {
            Assert.Equal("001001,001001001,001001001001", m.Get_xsddqxxs("p1"));
            Assert.Equal("002", m.Get_xsddqxxs("p2"));
            Assert.Equal("001,001001,001001001,001001001001,002", m.Get_xsddqxxs("super"));
            // "-1" is the empty-result value for these joined lists, so a caller can still build a
            // valid IN list from it.
            Assert.Equal("-1", m.Get_xsddqxxs("p9"));
            Assert.Equal("002", m.Get_xsddqxdq("p2"));
            // p1's only grant is the level-2 X2, and it yields "-1" here, while "0" yields only
            // the two level-1 codes.
            Assert.Equal("-1", m.Get_xsddqxdq("p1"));
            Assert.Equal("001,002", m.Get_xsddqxdq("0"));
            // The given codes are cut to those of store "1": "002" belongs to store "2" and drops
            // out; a blank store gives "-1".
            Assert.Equal("001,001001", m.Get_xsddqx("1", "001,001001,002"));
            Assert.Equal("-1", m.Get_xsddqx("2", "001"));
            Assert.Equal("-1", m.Get_xsddqx(" ", "001"));
            // The two codes are sorted before comparing because their order in the result is not
            // fixed.
            Assert.Equal(new[] { "001", "002" }, m.Get_fdxsddqx("1,2").Split(',').OrderBy(c => c));
            Assert.Equal("-1", m.Get_fdxsddqx("9"));
            Assert.Equal("'001','001001','001001001','001001001001'", m.Get_XSDDDMbyFDBH("1"));
            Assert.Equal("'-1'", m.Get_XSDDDMbyFDBH("9"));
            // Proves the quoted list drops straight into an SQL IN clause: store "1" owns four of
            // the five rows.
            Assert.Equal("4", Db.Query("select count(*) from WY_XSDD where XSDDDM in (" + m.Get_XSDDDMbyFDBH("1") + ")").Rows[0][0].ToString());

            Assert.Equal(2, m.BM_DEPTID("1101"));
            Assert.Equal(-1, m.BM_DEPTID("99"));
            // p1 is granted only department 2 ("1101"), yet the list also holds its prefix-parent
            // "11"; GZXS instead gives "12", granted through G1.
            Assert.Equal("11,1101", m.Get_bmqxxs("p1", WYDefine.BMLX.QTBM));
            Assert.Equal("12", m.Get_bmqxxs("p1", WYDefine.BMLX.GZXS));
            Assert.Equal("11,1101,12", m.Get_bmqxxs("p1", WYDefine.BMLX.NULL));
            Assert.Equal("0", m.Get_bmqxxs("super", WYDefine.BMLX.QTBM));
            Assert.Equal("-1", m.Get_bmqxxs("p9", WYDefine.BMLX.QTBM));
            Assert.Equal("11,1101", m.Get_zlspbmqxxs("W1"));
            // Upper-case "SUPER" is expected to give the all-departments value "0".
            Assert.Equal("0", m.Get_zlspbmqxxs("SUPER"));
            Assert.Equal("-1", m.Get_zlspbmqxxs("W9"));
            // W1 is the partner on contract H1, whose class "0101" is listed together with its
            // parent "01".
            Assert.Equal("01,0101", m.Get_zlspflqxxs("W1"));
            Assert.Equal("01,0101,02", m.Get_zlspflqxxs("0"));
            Assert.Equal("-1", m.Get_zlspflqxxs("W9"));
            Assert.Equal("'11','1101'", m.Get_BMDMbyFDBH("1"));
            // An empty store is expected to give the row whose BMDM and FDBH are both '0'.
            Assert.Equal("'0'", m.Get_BMDMbyFDBH(""));
            Assert.Equal("'-1'", m.Get_BMDMbyFDBH("9"));
        }
    }

    public class jxcManagerTests
    {
        readonly jxcManager m;

        public jxcManagerTests()
        {
            PropertyRows.Load();
            m = (jxcManager)BaseClass.GetManager(typeof(jxcManager), BaseClass.GetDataprovider(DbConnection.BFAPP));
        }

        [Fact]
        public void NamesFromTheTopLevelDown()
        {
            // Names run from the top level down to the department, and a separator follows every
            // name, including the last.
            Assert.Equal("一部,一部一组,", m.Get_BMMC_ALL("2", ","));
            Assert.Null(m.Get_BMMC_ALL("99", ","));
            Assert.Null(m.Get_BMMC_ALL("", ","));
            Assert.Equal("百货/女装/上衣/", m.Get_XDDDMC_ALL("X3", "/"));
            Assert.Null(m.Get_XDDDMC_ALL(null, "/"));
        }

        [Fact]
        public void PeopleByEachFilterCountedAndPaged()
        {
            int cnt = 0;
            DataTable all = m.GET_RYXX(10, 1, "", "", "", "", "", "", ref cnt);
            Assert.Equal(new[] { "R01", "R02", "R03" }, PropertyRows.Column(all, "RYDM"));
            // SHOWTEXT joins code and name with one space.
            Assert.Equal("R01 王五", all.Rows[0]["SHOWTEXT"]);
            Assert.Equal(3, cnt);
            Assert.Equal(new[] { "R02" }, PropertyRows.Column(m.GET_RYXX(10, 1, "2", "", "", "", "", "", ref cnt), "RYDM"));
            Assert.Equal(new[] { "R03" }, PropertyRows.Column(m.GET_RYXX(10, 1, "", "R03", "", "", "", "", ref cnt), "RYDM"));
            Assert.Equal(new[] { "R01", "R03" }, PropertyRows.Column(m.GET_RYXX(10, 1, "", "", "王", "", "", "", ref cnt), "RYDM"));
            Assert.Equal(new[] { "R02" }, PropertyRows.Column(m.GET_RYXX(10, 1, "", "", "", "Z", "", "", ref cnt), "RYDM"));
            // The seventh argument matches WORK_TYPE: R02 and R03 both have '2' though their
            // DEPTIDs differ; the eighth matches DEPTID.
            Assert.Equal(new[] { "R02", "R03" }, PropertyRows.Column(m.GET_RYXX(10, 1, "", "", "", "", "2", "", ref cnt), "RYDM"));
            Assert.Equal(new[] { "R01", "R03" }, PropertyRows.Column(m.GET_RYXX(10, 1, "", "", "", "", "", "1", ref cnt), "RYDM"));
            Assert.Equal(new[] { "R03" }, PropertyRows.Column(m.GET_RYXX(2, 2, "", "", "", "", "", "", ref cnt), "RYDM"));
            Assert.Equal(3, cnt);
            // With no matching rows, cnt is expected to keep its prior value, so it is set to 99
            // to detect any write.
            cnt = 99;
            Assert.Empty(m.GET_RYXX(10, 1, "9", "", "", "", "", "", ref cnt).Rows);
            Assert.Equal(99, cnt);
        }

        [Fact]
        public void MakersPaddedToSixDigits()
        {
            int cnt = 0;
            DataTable all = null;
            // Rows come back in descending id order, with the duplicate 42 collapsed and each id
            // given as six characters.
            Assert.Equal(new[] { "123456", "000042", "000007" }, PropertyRows.Column(m.GET_FR("", "", "", "", 10, 1, ref all, ref cnt), "FRID"));
            Assert.Equal(3, cnt);
            Assert.Equal(new[] { "000007" }, PropertyRows.Column(m.GET_FR("7", "", "", "", 10, 1, ref all, ref cnt), "FRID"));
            // The name filter ignores the surrounding spaces and matches part of the name.
            Assert.Equal(new[] { "000042" }, PropertyRows.Column(m.GET_FR("", "", " 甲 ", "", 10, 1, ref all, ref cnt), "FRID"));
            Assert.Equal(new[] { "000007" }, PropertyRows.Column(m.GET_FR("", "", "", "", 2, 2, ref all, ref cnt), "FRID"));
            // The ref table receives all three makers even though the page itself holds one row.
            Assert.Equal(3, all.Rows.Count);
            Assert.Equal(3, cnt);
        }
    }
}
