/*
 * Creates data-provider objects for the business databases in one of two modes. Without a company
 * code, it reads the server and the app account from app settings, uses that account to look up
 * system-info rows holding the BFPUB and BFB2C credentials, and caches all three credential sets
 * in a static dictionary under a shared lock. With a company code, from the encrypted m_AuthId
 * value read by GetCompanyCode, it uses the per-company ConfigInfo that SetmAuthDbConnInfo must
 * already have registered, and picks the provider class from DB_TYPE. InitProvider turns the
 * settings into a driver-specific connection string and creates the provider by reflection through
 * its one-string constructor.
 */
using BrireTo.Order.BLL;
using BrireTo.Order.Model;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Web;

namespace BrireTo.Order.Manager.Manager_Base
{
    /// <summary>
    /// Cached credentials for one database: dsn is the server string passed to InitProvider as
    /// connStr, mc is the user and psw is the password.
    /// </summary>
    public class DbConnectionInfo
    {
        public string dsn;
        public string mc;
        public string psw;
    }

    public class BaseClass
    {
        /// <summary>
        /// Server string that InitProvider uses when a config's connStr is empty; only its Oracle
        /// branch reads it.
        /// </summary>
        public static string AppDSN = "";
        /// <summary>
        /// Shared lock taken around every write to the static connection caches.
        /// </summary>
        private static object lockObj = new object();

        /// <summary>
        /// 数据库链接信息
        /// </summary>
        private static Dictionary<int, DbConnectionInfo> DbConnInfo;
        public static string Dateformat;


        /// <summary>
        /// SAAS授权使用，当前授权的账套，数据库链接信息
        /// </summary>
        private static Dictionary<string, ConfigInfo> mAuthDbConnInfo;

        /// <summary>
        /// SAAS授权使用，当前授权的账套
        /// </summary>
        private static List<string> mAuthList;

        /// <summary>
        /// Registers one company's configs under the key companyCode + item.ID, which
        /// GetDataprovider later rebuilds as companyCode + the numeric DbConnection value, so ID
        /// must hold that number as text; for example company "C1" with ID "3" is stored as "C13".
        /// Two items with the same ID make Dictionary.Add throw ArgumentException.
        /// </summary>
        public static void SetmAuthDbConnInfo(string companyCode, List<ConfigInfo> bfplatConfigInfo)
        {
            lock (lockObj)
            {
                // Both collections are created lazily inside the lock, so concurrent first calls
                // create them only once.
                if (mAuthDbConnInfo == null)
                {
                    mAuthList = new List<string>();
                    mAuthDbConnInfo = new Dictionary<string, ConfigInfo>();
                }
                //如果只有一个账套，那么走过一次后，不再累加
                if (mAuthList.Exists(o => { return o == companyCode; }))
                {
                    return;
                }
                foreach (var item in bfplatConfigInfo)
                {
                    // The code is added once per item, but only its presence matters to the Exists
                    // check above.
                    mAuthList.Add(companyCode);
                    mAuthDbConnInfo.Add(companyCode + item.ID, item);
                }
            }
        }

        /// <summary>
        /// 获取当前授权的账套
        /// </summary>
        /// <returns></returns>
        public static string GetCompanyCode()
        {
            // HttpContext.Current must exist, so this works only during a web request; the request
            // value is tried first and the cookie only when that value is empty.
            string strCompanyCode = HttpContext.Current.Request["m_AuthId"];
            if (string.IsNullOrEmpty(strCompanyCode))
            {
                strCompanyCode = HttpContext.Current.Request.Cookies["m_AuthId"] == null ? "" : HttpContext.Current.Request.Cookies["m_AuthId"].Value;
            }
            string companyCode = string.Empty;

            if (!string.IsNullOrEmpty(strCompanyCode))
            {
                try
                {
                    // Every "#" is stripped before decrypting, and the decrypted text is cut at
                    // its first "#", keeping only the part before it.
                    companyCode = BaseUtilsNew.DES.DesDecrypt(strCompanyCode.Replace("#", ""), "DES_KEY_PLACEHOLDER").Split('#')[0];
                }
                catch
                {
                    // A token that fails to decrypt yields a non-empty code instead of the empty
                    // one, so callers take the SaaS lookup path rather than the settings path.
                    companyCode = "-9999999";
                }
            }
            return companyCode;
        }

        /// <summary>
        /// SAAS版本获取业务数据库链接
        /// </summary>
        /// <param name="dbname"></param>
        /// <param name="companyCode"></param>
        /// <returns></returns>
        public static DataProvider.IDataProvider GetDataprovider(DbConnection dbname, string companyCode = "")
        {
            // BFAPP ignores any company code and always goes down the settings path.
            if (dbname == DbConnection.BFAPP)
            {
                companyCode = "";
            }
            DataProvider.IDataProvider dataprovider = null;
            if (string.IsNullOrEmpty(companyCode))
            {
                // The setting is compared case-insensitively with "TRUE" and a missing setting
                // means false; in SaaS mode a call without a company code returns null, which
                // callers must handle.
                bool isSaasVersion = System.Configuration.ConfigurationManager.AppSettings["IsSaasVersion"] != null &&
                    "TRUE".Equals(System.Configuration.ConfigurationManager.AppSettings["IsSaasVersion"].ToUpper());
                if (isSaasVersion)
                {
                    return null;
                }
                string providerName = System.Configuration.ConfigurationManager.AppSettings["providerName"];

                lock (lockObj)
                {

                    // This block rebuilds the cache. BFAPP comes straight from APPUSER/APPPWD, and
                    // a provider on that account reads system-info row "0" for the BFPUB user and
                    // the row named by the sysid setting for the BFB2C user. All three entries
                    // share the SERVER setting.
                    if (DbConnInfo == null
                          || DbConnInfo.Count < 5)
                    {
                        DbConnInfo = new Dictionary<int, DbConnectionInfo>();
                        string server = ConfigurationManager.AppSettings["SERVER"];
                        string sysid = ConfigurationManager.AppSettings["sysid"];

                        if (DbConnInfo.ContainsKey((int)DbConnection.BFAPP))
                            DbConnInfo.Remove((int)DbConnection.BFAPP);
                        DbConnInfo.Add((int)DbConnection.BFAPP, new DbConnectionInfo() { dsn = server, mc = System.Configuration.ConfigurationManager.AppSettings["APPUSER"], psw = System.Configuration.ConfigurationManager.AppSettings["APPPWD"] });

                        DataProvider.IDataProvider dbRight = InitProvider(new DataProviderConfigInfo()
                        {
                            connStr = server,
                            USER = System.Configuration.ConfigurationManager.AppSettings["APPUSER"],
                            PWD = System.Configuration.ConfigurationManager.AppSettings["APPPWD"],
                            providerName = providerName
                        });
                        // The manager is created through its non-public constructor that takes the
                        // provider; see GetManagerOrDAO.
                        BFAPPMananger bfappManager = (BFAPPMananger)GetManager(typeof(BFAPPMananger), dbRight);
                        SYSTEMINFOInfo sysInfo = bfappManager.GetSysteminfo("0");

                        dbRight = InitProvider(new DataProviderConfigInfo()
                        {
                            connStr = server,
                            USER = sysInfo.MC,
                            PWD = sysInfo.PWD,
                            providerName = providerName
                        });
                        if (DbConnInfo.ContainsKey((int)DbConnection.BFPUB))
                            DbConnInfo.Remove((int)DbConnection.BFPUB);
                        DbConnInfo.Add((int)DbConnection.BFPUB, new DbConnectionInfo() { dsn = server, mc = sysInfo.MC, psw = sysInfo.PWD });

                        SYSTEMINFOInfo appsystemInfo = bfappManager.GetSysteminfo(sysid);
                        if (DbConnInfo.ContainsKey((int)DbConnection.BFB2C))
                            DbConnInfo.Remove((int)DbConnection.BFB2C);
                        DbConnInfo.Add((int)DbConnection.BFB2C, new DbConnectionInfo() { dsn = server, mc = appsystemInfo.MC, psw = appsystemInfo.PWD });
                    }

                    // Only BFAPP, BFPUB and BFB2C are cached, so any other dbname throws
                    // KeyNotFoundException here.
                    DbConnectionInfo dbRecord = DbConnInfo[(int)dbname];

                    // A new provider is built on every call; only the credentials are cached, and
                    // isSaasVersion false selects the settings-based string building in
                    // InitProvider.
                    dataprovider = InitProvider(new DataProviderConfigInfo()
                    {
                        connStr = dbRecord.dsn,
                        USER = dbRecord.mc,
                        PWD = dbRecord.psw,
                        providerName = providerName,
                        isSaasVersion = false
                    });



                }
            }
            else
            {
                // SetmAuthDbConnInfo must have run for this company first, and the key must match
                // its format, e.g. "C1" and a dbname value of 3 give "C13"; an unknown key throws
                // KeyNotFoundException.
                ConfigInfo baseSysInfo = mAuthDbConnInfo[companyCode + ((int)dbname).ToString()];
                string providerName = string.Empty;
                // DB_TYPE chooses the provider class, and any value not listed falls through to
                // Oracle; dbType below is int.Parse(DB_TYPE), so a non-numeric DB_TYPE throws
                // FormatException even though it selects Oracle here.
                if (baseSysInfo.DB_TYPE == "0")
                {
                    providerName = "DataProvider.MySqlDataProvider";
                }
                else if (baseSysInfo.DB_TYPE == "1")
                {
                    providerName = "DataProvider.SqlServerDataProvider";
                }
                else if (baseSysInfo.DB_TYPE == "2")
                {
                    providerName = "";
                }
                else if (baseSysInfo.DB_TYPE == "4")
                {
                    providerName = "DataProvider.PostgreSqlDataProvider";
                }
                else if (baseSysInfo.DB_TYPE == "5")
                {
                    providerName = "DataProvider.PolarDBOracleProvider";
                }
                else
                {
                    providerName = "DataProvider.OracleDataProvider";
                }
                // The SaaS result is returned directly; CONN_STR holds everything except the
                // credentials, which InitProvider appends.
                return InitProvider(new DataProviderConfigInfo()
                {
                    connStr = baseSysInfo.CONN_STR,
                    USER = baseSysInfo.MC,
                    PWD = baseSysInfo.PWD,
                    dbType = (DbType)int.Parse(baseSysInfo.DB_TYPE),
                    providerName = providerName,
                    isSaasVersion = true
                });

            }
            return dataprovider;
        }

        /// <summary>
        /// SAAS版本获取业务数据库链接
        /// </summary>
        /// <param name="companyCode"></param>
        /// <returns></returns>
        public static string GetBFMALLOracleConnectionString(string companyCode)
        {
            // With no company code, the cached BFB2C credentials are used, and GetDataprovider is
            // called to fill the cache first if it is empty; its own lock on lockObj is re-entered
            // by the same thread, which C# lock allows.
            if (string.IsNullOrEmpty(companyCode))
            {
                DbConnectionInfo dbRecord;
                lock (lockObj)
                {
                    if (DbConnInfo == null)
                        GetDataprovider(DbConnection.BFB2C);
                    dbRecord = DbConnInfo[(int)DbConnection.BFB2C];
                }
                return GetORACLEConnstr(dbRecord.dsn, dbRecord.mc, dbRecord.psw);
            }
            else
            {
                string _connstr_Oracle = string.Empty;
                ConfigInfo baseSysInfo = mAuthDbConnInfo[companyCode + ((int)DbConnection.BFB2C).ToString()];
                // Types "4" and "5" pass the user only as SearchPath with no user id, matching
                // InitProvider's SaaS branch; all other types add user id.
                if (baseSysInfo.DB_TYPE == "5" || baseSysInfo.DB_TYPE == "4")
                {
                    _connstr_Oracle = baseSysInfo.CONN_STR + ";password=" + baseSysInfo.PWD + ";SearchPath=" + baseSysInfo.MC;
                }
                else
                {
                    _connstr_Oracle = baseSysInfo.CONN_STR + ";user id=" + baseSysInfo.MC + ";password=" + baseSysInfo.PWD;

                }
                return _connstr_Oracle;
            }
        }


        /// <summary>
        /// 获取ORACLE连接地址
        /// </summary>
        /// <param name="DSNstr"></param>
        /// <param name="user"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        private static string GetORACLEConnstr(string DSNstr, string user, string pwd)
        {
            // Accepts three DSN forms: a list of hosts separated by ";", a single
            // "host,port,service", or a plain name used as-is. For example, "h1,1521,orcl" becomes
            // a DESCRIPTION block with HOST = h1, PORT = 1521 and SERVICE_NAME = orcl, followed by
            // user id, Password and the POOL text.
            string _pool = System.Configuration.ConfigurationManager.AppSettings["POOL"];
            string sConnectionstring = "data source=";
            string[] sDSN = DSNstr.Split(';');
            // The check IndexOf > 0 ignores a leading ";". Each entry is "host,port[,service]",
            // and entries without a comma add nothing. SERVICE_NAME comes from the last entry with
            // a third part, e.g. "h1,1521;h2,1521,orcl" yields two ADDRESS entries and orcl.
            if (DSNstr.IndexOf(';') > 0)
            {
                string hostName = "";
                string hostPort = "";
                string hostSID = "";
                sConnectionstring += " (DESCRIPTION =";
                sConnectionstring += "(ADDRESS_LIST =";
                for (int i = 0; i < sDSN.Length; i++)
                {
                    string[] dsn = sDSN[i].Split(',');
                    if (dsn.Length > 1)
                    {
                        hostName = dsn[0];
                        hostPort = dsn[1];
                        if (dsn.Length == 3)
                        {
                            hostSID = dsn[2];
                        }
                        sConnectionstring += "      (ADDRESS = (PROTOCOL = TCP)(HOST = " + hostName + ")(PORT = " + hostPort + "))";
                    }
                    else
                    {
                        sConnectionstring += "";
                    }
                }
                sConnectionstring += ")";
                sConnectionstring += "(CONNECT_DATA =";
                sConnectionstring += "      (SERVICE_NAME = " + hostSID + ")));";
            }
            else
            {
                // This form requires three comma parts; with only two, dsn[2] throws
                // IndexOutOfRangeException.
                if (DSNstr.IndexOf(',') > 0)
                {
                    string[] dsn = DSNstr.Split(',');
                    string hostName = dsn[0];
                    string hostPort = dsn[1];
                    string hostSID = dsn[2];


                    sConnectionstring += "(DESCRIPTION =";
                    sConnectionstring += "(ADDRESS_LIST =";
                    sConnectionstring += "      (ADDRESS = (PROTOCOL = TCP)(HOST = " + hostName + ")(PORT = " + hostPort + "))";
                    sConnectionstring += ")";
                    sConnectionstring += "(CONNECT_DATA =";
                    sConnectionstring += "      (SERVICE_NAME = " + hostSID + ")));";

                }
                else
                {
                    sConnectionstring += DSNstr + "; ";
                }
            }
            sConnectionstring += "user id=" + user + ";"
            + "Password=" + pwd + ";";
            // POOL is appended verbatim after the password; a missing setting concatenates as
            // nothing.
            sConnectionstring += _pool;

            return sConnectionstring;
        }

        /// <summary>
        /// 初始化数据库连接配置
        /// </summary>
        /// <param name="dataProviderConfigInfo"></param>
        /// <returns></returns>
        public static DataProvider.IDataProvider InitProvider(DataProviderConfigInfo dataProviderConfigInfo)
        {
            // If the named type cannot be resolved, Type.GetType returns null and the constructor
            // lookup below fails with NullReferenceException.
            string providerName = dataProviderConfigInfo.providerName;
            //类型必须带上命名空间，否则无法反射
            System.Type type = System.Type.GetType(providerName + ",DataProvider");

            string _connstr = "";
            // The AppDSN fallback only reaches the Oracle branch; the other branches read connStr
            // directly.
            if (dataProviderConfigInfo.connStr == "")
            {
                _connstr = AppDSN;
            }
            else
            {
                _connstr = dataProviderConfigInfo.connStr;
            }
            string strConn = "";
            // In SaaS mode connStr is taken as complete apart from the credentials; PolarDB and
            // PostgreSQL get the user as the SearchPath schema instead of a user id.
            if (dataProviderConfigInfo.isSaasVersion)
            {
                if (dataProviderConfigInfo.dbType == DbType.PolarDB)
                {
                    strConn = dataProviderConfigInfo.connStr + ";password=" + dataProviderConfigInfo.PWD + ";SearchPath=" + dataProviderConfigInfo.USER;
                }
                else if (dataProviderConfigInfo.dbType == DbType.PostgreSQL)
                {
                    strConn = dataProviderConfigInfo.connStr + ";password=" + dataProviderConfigInfo.PWD + ";SearchPath=" + dataProviderConfigInfo.USER;
                }
                else
                {
                    strConn = dataProviderConfigInfo.connStr + ";user id=" + dataProviderConfigInfo.USER + ";password=" + dataProviderConfigInfo.PWD;
                }
            }
            else
            {
                
               // connStr must be "host,port,database". For example, "db1,5432,shop" with USER
               // "app" and no LOGINUSER gives "Server=db1;Port=5432;Database=shop;User
               // Id=app;Password=…;SearchPath=app;". Fewer than three parts throws
               // IndexOutOfRangeException.
               if (providerName.ToLower().Contains("polardboracleprovider") || providerName.ToLower().Contains("postgresqldataprovider"))
                {
                    //登录用户名与实际数据库用户名可能不一致
                    string login_user = System.Configuration.ConfigurationManager.AppSettings["LOGINUSER"];
                    if (String.IsNullOrEmpty(login_user))
                    {
                        login_user = dataProviderConfigInfo.USER;
                    }
                    strConn = "";
                    string[] connstr = dataProviderConfigInfo.connStr.Split(',');
                    string host_name = connstr[0];
                    string host_port = connstr[1];
                    string host_sid = connstr[2];
                    strConn += "Server=" + host_name + ";";
                    strConn += "Port=" + host_port + ";";
                    strConn += "Database=" + host_sid + ";";
                    strConn += "User Id=" + login_user + ";";
                    strConn += "Password=" + dataProviderConfigInfo.PWD + ";";
                    strConn += "SearchPath=" + dataProviderConfigInfo.USER + ";";
                }
                else if (providerName.ToLower().Contains("mysql"))
                {
                    // Same three-part connStr as above; the charset defaults to utf8, and POOL is
                    // appended last.
                    string _pool = System.Configuration.ConfigurationManager.AppSettings["POOL"];
                    string strCharSet = System.Configuration.ConfigurationManager.AppSettings["CHARSET"];
                    if (string.IsNullOrEmpty(strCharSet))
                    {
                        strCharSet = "utf8";
                    }
                    strConn = "";
                    /*
                用于MySQL 3.0的连接字符串
                "Server=集群ip;Port=端口号;UserName=用户名;Password=口令;DataBase=数据库;CharSet=gb2312"
                用于MySQL 4.0的连接字符串
                "Data Source=集群ip;Port=端口号;UID=用户名;PASSWORD=口令;Database=数据库;charset='gb2312';"
                     *            */
                    string[] connstr = dataProviderConfigInfo.connStr.Split(',');
                    string host_name = connstr[0];
                    string host_port = connstr[1];
                    string host_sid = connstr[2];

                    strConn += "Data Source=" + host_name + ";";
                    strConn += "Port=" + host_port + ";";
                    strConn += "Database=" + host_sid + ";";
                    strConn += "User Id=" + dataProviderConfigInfo.USER + ";";
                    strConn += "Password=" + dataProviderConfigInfo.PWD + ";";
                    strConn += "charset='" + strCharSet + "';";
                    strConn += _pool;
                }
                else
                {
                    // Any provider name not matched above is treated as Oracle and built from the
                    // possibly AppDSN-substituted server string.
                    strConn = GetORACLEConnstr(_connstr, dataProviderConfigInfo.USER,dataProviderConfigInfo.PWD);
                }
            }

            // Type.GetConstructor with a type array searches only public instance constructors, so
            // the provider needs a public constructor that takes one string.
            ConstructorInfo cif = type.GetConstructor(new Type[] { typeof(string) });
            return (DataProvider.IDataProvider)cif.Invoke(new string[] { strConn });//反射创建对象
        }
        public static ManagerBase GetManager(Type typeManager, DataProvider.IDataProvider DB)
        {
            // typeManager must derive from ManagerBase, otherwise this cast throws
            // InvalidCastException.
            return (ManagerBase)GetManagerOrDAO(typeManager, DB);
        }
        public static object GetManagerOrDAO(Type t, DataProvider.IDataProvider dataProvider)
        {
            // With only Instance | NonPublic, just non-public constructors are considered; a type
            // that has only a public constructor with this signature throws
            // MissingMethodException.
            return Activator.CreateInstance(t, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { dataProvider }, null);
        }
    }
    /// <summary>
    /// dbType is read only when isSaasVersion is true; the expected format of connStr depends on
    /// the provider branch chosen in InitProvider.
    /// </summary>
    public class DataProviderConfigInfo
    {
        /// <summary>
        /// 数据库连接地址
        /// </summary>
        public string  connStr;
        public string  USER;
        public string PWD;
        public DbType dbType;
        public string providerName;
        public bool isSaasVersion;
    }
}
