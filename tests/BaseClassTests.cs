/*
 * Checks how BaseClass picks database providers. From settings, each database connects as its own
 * user; in SaaS mode, a missing company gives no provider; and account sets registered per company
 * give providers built from their ConfigInfo rows. It also checks the Oracle connection text built
 * for account sets and from the SERVER setting, and how the company code is read from a request
 * token or a cookie. The tests need a live database.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using BrireTo.Order.Manager.Manager_Base;
using BrireTo.Order.Model;
using Xunit;

namespace BrireTo.Order.Manager.Tests
{
    public class BaseClassTests
    {
        static string User(DbConnection db, string companyCode = "")
        {
            // user() returns the login as user@host, so the assertions compare only the part
            // before @.
            return BaseClass.GetDataprovider(db, companyCode).ExecuteTable("select user() from dual").Rows[0][0].ToString();
        }

        [Fact]
        public void SettingsConnectEachDatabaseAsItsUser()
        {
            Assert.StartsWith("bfapp@", User(DbConnection.BFAPP));
            Assert.StartsWith("bfpub@", User(DbConnection.BFPUB));
            Assert.StartsWith("bfb2c@", User(DbConnection.BFB2C));
            BFAPPMananger manager = (BFAPPMananger)BaseClass.GetManager(typeof(BFAPPMananger), BaseClass.GetDataprovider(DbConnection.BFAPP));
            Assert.Equal("bfb2c", manager.GetSysteminfo("420").PWD);
        }

        [Fact]
        public void SaasVersionWithoutCompanyGivesNoProvider()
        {
            // With IsSaasVersion set to true and no company code passed, the provider is expected
            // to be null.
            Settings.With("IsSaasVersion", "true", () => Assert.Null(BaseClass.GetDataprovider(DbConnection.BFPUB)));
        }

        static string ConnStr()
        {
            // SERVER is read as host, port and database, separated by commas.
            string[] server = ConfigurationManager.AppSettings["SERVER"].Split(',');
            return "Server=" + server[0] + ";Port=" + server[1] + ";Database=" + server[2];
        }

        [Fact]
        public void AccountSetGivesItsOwnProviderOnce()
        {
            // The assertions tie ID 0 to BFPUB and ID 420 to BFB2C.
            BaseClass.SetmAuthDbConnInfo("C1", new List<ConfigInfo>() {
                new ConfigInfo() { ID = "0", DB_TYPE = "0", CONN_STR = ConnStr(), MC = "bfpub", PWD = "bfpub" },
                new ConfigInfo() { ID = "420", DB_TYPE = "0", CONN_STR = ConnStr(), MC = "bfb2c", PWD = "bfb2c" } });
            // This second list for C1 holds only ID -1, yet the assertions below still reach BFPUB
            // and BFB2C as the first list's users. So a repeated company is expected not to
            // replace its earlier list, and BFCXGL, which has no entry, throws
            // KeyNotFoundException.
            BaseClass.SetmAuthDbConnInfo("C1", new List<ConfigInfo>() {
                new ConfigInfo() { ID = "-1", DB_TYPE = "0", CONN_STR = ConnStr(), MC = "bfapp", PWD = "bfapp" } });
            Assert.StartsWith("bfpub@", User(DbConnection.BFPUB, "C1"));
            Assert.StartsWith("bfb2c@", User(DbConnection.BFB2C, "C1"));
            Assert.Throws<KeyNotFoundException>(() => BaseClass.GetDataprovider(DbConnection.BFCXGL, "C1"));
        }

        [Fact]
        public void OracleConnectionTextForAccountSetsAndSettings()
        {
            BaseClass.SetmAuthDbConnInfo("C4", new List<ConfigInfo>() { new ConfigInfo() { ID = "420", DB_TYPE = "4", CONN_STR = "Host=h", MC = "s", PWD = "p" } });
            BaseClass.SetmAuthDbConnInfo("C3", new List<ConfigInfo>() { new ConfigInfo() { ID = "420", DB_TYPE = "3", CONN_STR = "data source=d", MC = "u", PWD = "p" } });
            // DB_TYPE 4 yields Host, password and SearchPath pairs; DB_TYPE 3 yields data source,
            // user id and password, with MC as the user.
            Assert.Equal("Host=h;password=p;SearchPath=s", BaseClass.GetBFMALLOracleConnectionString("C4"));
            Assert.Equal("data source=d;user id=u;password=p", BaseClass.GetBFMALLOracleConnectionString("C3"));

            string[] server = ConfigurationManager.AppSettings["SERVER"].Split(',');
            string address = "(ADDRESS = (PROTOCOL = TCP)(HOST = " + server[0] + ")(PORT = " + server[1] + "))";
            string tail = "(CONNECT_DATA =      (SERVICE_NAME = " + server[2] + ")));user id=bfb2c;Password=bfb2c;Pooling=true;";
            BaseClass.GetDataprovider(DbConnection.BFAPP);
            Assert.Equal("data source=(DESCRIPTION =(ADDRESS_LIST =      " + address + ")" + tail, BaseClass.GetBFMALLOracleConnectionString(""));
            // A SERVER value ending in ';' is expected to give the same text, built from the
            // trimmed parts, with one extra space after data source=.
            Settings.With("SERVER", ConfigurationManager.AppSettings["SERVER"] + ";", () =>
            {
                string[] s = ConfigurationManager.AppSettings["SERVER"].TrimEnd(';').Split(',');
                Assert.Equal("data source= (DESCRIPTION =(ADDRESS_LIST =      (ADDRESS = (PROTOCOL = TCP)(HOST = " + s[0] + ")(PORT = " + s[1]
                    + ")))(CONNECT_DATA =      (SERVICE_NAME = " + s[2] + ")));user id=bfb2c;Password=bfb2c;Pooling=true;",
                    BaseClass.GetBFMALLOracleConnectionString(""));
            });
        }

        static string Token(string text)
        {
            // Encrypts with DES in its default CBC mode with PKCS7 padding, using the first 8
            // bytes of a fixed key string as both key and IV. The cipher is written as uppercase
            // hex without dashes.
            byte[] key = Encoding.UTF8.GetBytes("DES_KEY_PLACEHOLDER".Substring(0, 8));
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                return BitConverter.ToString(des.CreateEncryptor(key, key).TransformFinalBlock(plain, 0, plain.Length)).Replace("-", "");
            }
        }

        [Fact]
        public void CompanyCodeFromTheRequestOrItsCookie()
        {
            Settings.InWebApp(() =>
            {
                // The token holds company#number, and the part before # is expected as the company
                // code; for example, C001#9001 gives C001.
                Settings.Request("m_AuthId=" + Token("C001#9001"));
                Assert.Equal("C001", BaseClass.GetCompanyCode());
                // With an empty query, the token is expected to come from the cookie instead.
                Settings.Request("", Token("C002#9002"));
                Assert.Equal("C002", BaseClass.GetCompanyCode());
                // A value that does not decrypt is expected to give -9999999, and a request with
                // no token gives an empty string.
                Settings.Request("m_AuthId=XYZ");
                Assert.Equal("-9999999", BaseClass.GetCompanyCode());
                Settings.Request("");
                Assert.Equal("", BaseClass.GetCompanyCode());
            });
        }
    }
}
