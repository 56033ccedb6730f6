/*
 * Holds the shared data-access and validation plumbing that order-module managers inherit. A
 * subclass is built around an IDataProvider; every manager made through GetManager gets that same
 * provider object, and GetPUBManager builds managers on a separate, lazily opened provider.
 * SaveMain is the main write path. It reads [PrimaryKey] properties by reflection and takes a new
 * number from the bhzt counter table when the key is empty. It then inserts or updates the header,
 * replaces its detail rows through SaveItems, and reports the change to a BFPUBManager when a
 * MSGID is given. The rest covers read helpers, status guards, date and required-field checks that
 * return messages joined by str_fd, a short code built from text, and store-permission row
 * filtering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Data;
using DataProvider;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BrireTo.Order.Model;
using System.Configuration;
using CacheLibrary;
using BFLogFactory;
using System.Data.SqlClient;
using BaseUtilsNew;
using System.Web;
using LoginServiceLib;


namespace BrireTo.Order.Manager.Manager_Base
{
    /// <summary>
    /// Base for managers that share one data provider, so work spread over several managers runs
    /// through the same provider object and its transaction calls.
    /// </summary>
    public abstract class ManagerBase
    {
        /// <summary>
        /// One static log writer, shared by every manager instance.
        /// </summary>
        protected static BFLogFactory.LogWriter bfLog = new BFLogFactory.LogWriter("manager");
        /// <summary>
        /// DAO obtained once from the provider in the constructor; the CRUD helpers below use it,
        /// except InsertObject, which asks the provider for a fresh one.
        /// </summary>
        public DataProvider.DAO dao;
        protected DataProvider.IDataProvider DataProvider { get { return _dataProvider; } }
        private DataProvider.IDataProvider _dataProvider = null;
        /// <summary>
        /// 缓存控制。
        /// </summary>
        protected CacheLibrary.CacheLib Cache = new CacheLibrary.CacheLib();

        /// <summary>
        /// 合同的分店编号
        /// </summary>
        public string ContractFDBH = "0";

        /// <summary>
        /// Separator appended after each validation message, so several check_* results can be
        /// concatenated and shown as lines in HTML.
        /// </summary>
        protected string str_fd = "</br>";
        /// <summary>
        /// Parameterless constructor is private, so subclasses can only chain to the IDataProvider
        /// constructor.
        /// </summary>
        private ManagerBase()
        {
            this._dataProvider = null;
        }

        /// <summary>
        /// 增加数据库上下文，使得实现同一业务的Manager数据库切换。
        /// </summary>
        /// <param name="dataProvider"></param>
        internal ManagerBase(IDataProvider dataProvider)
        {
            // The provider must not be null: GetDao is called on it below.
            this._dataProvider = dataProvider;
            // The "testmodel" app setting must exist, because ToUpper is called on its value; when
            // it reads TRUE in any case, false is passed to the provider's HasTransaction.
            if (ConfigurationManager.AppSettings["testmodel"].ToUpper() == "TRUE")
            {
                this._dataProvider.HasTransaction(false);
            }
            this.dao = dataProvider.GetDao();

            // ContractFDBH becomes "3" only when the SCNAME setting is exactly "SZC"
            // (case-sensitive); any other value, or a missing setting, leaves "0".
            string scname = System.Configuration.ConfigurationManager.AppSettings["SCNAME"];
            if (scname == "SZC")
            {
                ContractFDBH = "3";
            }
            else
            {
                ContractFDBH = "0";
            }
        }
        /// <param name="typeDao"></param>
        /// <returns></returns>
        protected ManagerBase GetManager(System.Type typeDao)
        {
            //使用原有的数据库线，新建一个数据库对象。
            return (ManagerBase)Activator.CreateInstance(typeDao, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { this._dataProvider }, null);
        }
        /// <typeparam name="Manager"></typeparam>
        /// <returns></returns>
        protected Manager GetManager<Manager>() where Manager : ManagerBase
        {
            // CreateInstance is given only Instance|NonPublic binding, so the target manager must
            // declare a non-public constructor taking an IDataProvider; a public one would not be
            // found. The same holds for the Type-based overload above and for GetPUBManager.
            return (Manager)Activator.CreateInstance(typeof(Manager), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { this._dataProvider }, null);
        }

        /// <summary>
        /// Cached provider for the BFPUB connection, opened on first access of PubDataProvider and
        /// reused for the life of this manager.
        /// </summary>
        private DataProvider.IDataProvider _pubdataProvider = null;
        protected DataProvider.IDataProvider PubDataProvider
        {
            get
            {
                // Lazy creation with no locking: the first caller builds the provider, and later
                // calls return the cached one.
                if (this._pubdataProvider == null)
                {
                    this._pubdataProvider = BaseClass.GetDataprovider(DbConnection.BFPUB, "");
                }
                return this._pubdataProvider;
            }
        }

        /// <summary>
        /// Managers built here run on the PUB provider, a different object from the one this
        /// manager saves through; SaveMain, DeleteList and DeleteInfo use it to reach BFPUBManager.
        /// </summary>
        protected ManagerBase GetPUBManager(System.Type typeManager)
        {
            //使用原有的数据库线，新建一个数据库对象。
            return (ManagerBase)Activator.CreateInstance(typeManager, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { this.PubDataProvider }, null);
        }

        #region 数据库事物控制
        /// <summary>
        /// 启动事物
        /// </summary>
        public void BeginTransaction()
        {
            // Each transaction call goes to the shared provider, so it also covers managers
            // created with GetManager from this instance.
            this.DataProvider.BeginTransaction();
        }
        public void BeginTransaction(int time)
        {
            this.DataProvider.BeginTransaction(time);
        }
        /// <summary>
        /// 启动所选事物
        /// </summary>
        /// <param name="time"></param>
        /// <param name="iso"></param>
        public void BeginTransaction(int time, System.Data.IsolationLevel iso)
        {
            this.DataProvider.BeginTransaction(time, iso);
        }
        /// <summary>
        /// 提交事务
        /// </summary>
        public void CommitTransaction()
        {
            this.DataProvider.CommitTransaction();
        }
        /// <summary>
        /// 回滚事务
        /// </summary>
        public void AbortTransaction()
        {
            this.DataProvider.AbortTransaction();
        }


        /// <summary>
        /// Returns the next value of a per-table counter kept in the bhzt table; the first call for
        /// an unknown name returns "1", the next "2", and so on.
        /// </summary>
        protected string UpdateBHZT(String TblName)
        {
            // The name is upper-cased before use, so "order" and "ORDER" share one counter; single
            // quotes are doubled because the name is placed inside SQL string literals.
            TblName = TblName.ToUpper();
            TblName = TblName.Replace("'", "''");
            string sql = @"merge into bhzt t1
                                        using (select '" + TblName + @"' tblname from dual) t2
                                        on (t1.tblname = t2.tblname)
                                        when matched then
                                          update set t1.rec_num = t1.rec_num + 1
                                        when not matched then
                                          insert (t1.tblname,t1.rec_num) values(t2.tblname, '1') ";

            // The MERGE must run before the SELECT: it either adds 1 to rec_num or inserts the row
            // with 1, so the read below always finds a row.
            this.DataProvider.ExecuteNonQuery(sql, null);
            //获取新前缀为4条码
            string cmdTxt = "select rec_num from bhzt where tblname='" + TblName + "'";
            // Rows[0][0] is the counter just incremented, returned as text.
            return this.DataProvider.ExecuteTable(cmdTxt).Rows[0][0].ToString();
        }

        /// <summary>
        /// 单号带有门店号
        /// </summary>
        /// <param name="TblName"></param>
        /// <param name="fdbh"></param>
        /// <returns></returns>
        public string UpdateBHZTFD(String TblName, int fdbh)
        {
            // Parses the counter as int and puts the store number in front of it: fdbh 3 and
            // counter 42 give 3*10000000+42 = 30000042. The two parts stay distinct only while the
            // counter is below 10000000.
            int a = int.Parse(UpdateBHZT(TblName));
            a = fdbh * 10000000 + a;

            return a.ToString();
        }
        #endregion
        /// <summary>
        /// 获取字符串转拼音简码--》然后转大写
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public string GetPYM(string str)
        {
            // Builds a code of at most 5 upper-case characters. Digits and ASCII letters are kept
            // as they are, and characters in the range 0x4E00–0x9FA5 are replaced by one letter
            // from GetPYChar. Everything else, spaces included, is dropped. Example: "ab 12-cd"
            // gives "ab12cd", which is cut to "ab12c" and returned as "AB12C".
            string rst = "";
            foreach (char c in str)
            {
                //阿拉伯数字
                if (c >= '0' && c <= '9')
                {
                    rst += c.ToString();
                }
                //字母
                else if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z'))
                {
                    rst += c.ToString();
                }
                //中文汉字
                else if (c != ' ' && c >= 0x4e00 && c <= 0x9fa5)
                {
                    rst += GetPYChar(c.ToString());
                }
            }
            // Truncation to 5 happens after the whole string is scanned and before upper-casing.
            if (rst.Length > 5)
            {
                rst = rst.Substring(0, 5);
            }
            rst = rst.ToUpper();
            return rst;
        }
        /// <summary>
        /// Encodes the single character with Encoding.Default and reads the first two bytes as one
        /// big-endian number, then walks an ascending list of thresholds and returns the letter of
        /// the first range that contains the value. Values below the first threshold give "_" and
        /// values past the last give "". The code needs at least two encoded bytes, otherwise
        /// array[1] is out of range.
        /// </summary>
        private string GetPYChar(string c)
        {
            byte[] array = System.Text.Encoding.Default.GetBytes(c);
            int i = array[0] * 256 + array[1];
            if (i < 0xB0A1) return "_";
            if (i < 0xB0C5) return "a";
            if (i < 0xB2C1) return "b";
            if (i < 0xB4EE) return "c";
            if (i < 0xB6EA) return "d";
            if (i < 0xB7A2) return "e";
            if (i < 0xB8C1) return "f";
            if (i < 0xB9FE) return "g";
            if (i < 0xBBF7) return "h";
            if (i < 0xBFA6) return "j";
            if (i < 0xC0AC) return "k";
            if (i < 0xC2E8) return "l";
            if (i < 0xC4C3) return "m";
            if (i < 0xC5B6) return "n";
            if (i < 0xC5BE) return "o";
            if (i < 0xC6DA) return "p";
            if (i < 0xC8BB) return "q";
            if (i < 0xC8F6) return "r";
            if (i < 0xCBFA) return "s";
            if (i < 0xCDDA) return "t";
            if (i < 0xCEF4) return "w";
            if (i < 0xD1B9) return "x";
            if (i < 0xD4D1) return "y";
            if (i < 0xD7FA) return "z";
            return "";
        }

        /// <summary>
        /// id排重判断,0是数组。
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool isZero(string data)
        {
            // Splits the comma list and returns false as soon as any element converts to 0 or
            // 3858. Any error also gives false: a null input, an empty element such as in "1,,2",
            // or a non-number. Example: "5,7" gives true and "5,0" gives false.
            try
            {
                string[] sdata = data.Split(',');
                for (int i = 0, j = sdata.Length; i < j; i++)
                {
                    if (Convert.ToInt32(sdata[i]) == 0)
                    {
                        return false;
                    }
                    if (Convert.ToInt32(sdata[i]) == 3858)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 日期类型验证
        /// </summary>
        /// <param name="zd"></param>
        /// <param name="zdms"></param>
        /// <returns></returns>
        protected string check_rq(string zd, string zdms)
        {
            // An empty or null date counts as valid here; pair it with check_required when the
            // field is mandatory.
            if (string.IsNullOrEmpty(zd)) return "";
            DateTime dt;
            // TryParse uses the current culture, so the accepted formats follow the server's
            // regional settings.
            if (DateTime.TryParse(zd, out dt)) return "";
            return zdms + "不是有效的日期格式" + str_fd;

        }
        /// <summary>
        /// 必输项验证
        /// </summary>
        /// <param name="zd"></param>
        /// <param name="zdms"></param>
        /// <returns></returns>
        protected string check_required(string zd, string zdms)
        {
            // Returns the field description plus "必输" and the separator when the value is null or
            // empty, and "" otherwise.
            if (string.IsNullOrEmpty(zd)) return zdms + "必输" + str_fd;
            return "";
        }
        protected string check_required(Array zd, string zdms)
        {
            // Array overload: a null or zero-length array counts as missing.
            if (zd == null || zd.Length == 0) return zdms + "必输" + str_fd;
            return "";
        }

        /// <summary>
        /// 日期连续有效性
        /// </summary>
        /// <param name="ksrq">起始日期</param>
        /// <param name="jsrq">结束日期</param>
        /// <param name="rqms">起始结束日期说明</param>
        /// <param name="rqlist">明细集合</param>
        /// <param name="rqlistms">还是说明</param>
        /// <param name="qj">是否检查区间内完整性</param>
        /// <returns></returns>
        protected string check_rqlx(string ksrq, string jsrq, string rqms, List<dynamic> rqlist, string rqlistms, bool qj)
        {
            // An empty or null detail list passes without checks. Each item must expose KSRQ and
            // JSRQ as DateTime and KEY as string, read through dynamic binding.
            if (rqlist == null || rqlist.Count < 1) return "";

            DateTime sdt, edt;
            string rstr = "";
            // These two early returns have no trailing separator and skip all further checks.
            if (!DateTime.TryParse(ksrq, out sdt))
            {
                return rqms + "的开始日期不能为空或格式不正确";
            }
            if (!DateTime.TryParse(jsrq, out edt))
            {
                return rqms + "的结束日期不能为空或格式不正确";
            }
            //排序
            rqlist.Sort((a, b) => ((DateTime)a.KSRQ).CompareTo((DateTime)b.KSRQ));
            // Compares each period with the one that starts next. If the next start is later than
            // end+1 day, the days between are reported as a gap; if it is earlier, the overlap is
            // reported as a duplicate. Example: A 1–10 Jan and B 15–31 Jan give a gap from 11 to
            // 14 Jan, while A 1–10 and B 8–20 give a duplicate from 8 to 10.
            for (int i = 0; i < rqlist.Count - 1 && rqlist.Count > 1; i++)
            {
                var a = (DateTime)rqlist[i].KSRQ;
                var b = (DateTime)rqlist[i].JSRQ;
                string akey = rqlist[i].KEY;
                var c = (DateTime)rqlist[i + 1].KSRQ;
                string bkey = rqlist[i + 1].KEY;
                if (b.AddDays(1).Date != c.Date)
                {
                    if (b.Date.AddDays(1) < c.Date)
                    {
                        rstr += rqlistms + "中," + akey + "与" + bkey + "之间有未定义的时间段:" + b.Date.AddDays(1).ToShortDateString() + "到" + c.Date.AddDays(-1).ToShortDateString() + str_fd;
                    }
                    else
                    {
                        rstr += rqlistms + "中," + akey + "与" + bkey + "有重复定义的时间段:" + c.Date.ToShortDateString() + "到" + b.Date.ToShortDateString() + str_fd;
                    }
                }
            }

            // The overall range runs from the first item's start to the end of the item with the
            // latest start, which need not be the latest end date.
            var na = (DateTime)rqlist[0].KSRQ;
            var nb = (DateTime)rqlist[rqlist.Count - 1].JSRQ;

            // With qj set, the details only need to fall inside ksrq–jsrq. Otherwise the first
            // start must equal ksrq and the last end must equal jsrq exactly, and each mismatch
            // adds its own message.
            if (qj)//验证时间是否在开始到结束内  false则必须完全匹配（即开始时间=起始时间 结束时间=结束时间）
            {
                if (na.Date < sdt || nb.Date > edt)
                {
                    rstr += rqlistms + "日期不在" + rqms + "开始日期" + sdt.ToShortDateString() + "结束日期" + edt.ToShortDateString() + "区间内" + str_fd;
                }
            }
            else
            {
                if (na.Date != sdt)
                {
                    rstr += rqlistms + "开始日期" + na.ToShortDateString() + "与" + rqms + "开始日期" + sdt.ToShortDateString() + "不匹配" + str_fd;
                }
                if (nb.Date != edt)
                {
                    rstr += rqlistms + "结束日期" + nb.ToShortDateString() + "与" + rqms + "结束日期" + edt.ToShortDateString() + "不匹配" + str_fd;
                }
            }

            return rstr;
        }
        /// <summary>
        /// 日期连续验证结束时间必须 等于起始时间
        /// </summary>
        /// <param name="ksrq"></param>
        /// <param name="jsrq"></param>
        /// <param name="rqms"></param>
        /// <param name="rqlist"></param>
        /// <param name="rqlistms"></param>
        /// <returns></returns>
        protected string check_rqlx(string ksrq, string jsrq, string rqms, List<dynamic> rqlist, string rqlistms)
        {
            // Short form that requires an exact match at both ends (qj = false).
            return check_rqlx(ksrq, jsrq, rqms, rqlist, rqlistms, false);
        }

        /// <summary>
        /// 职责：主档子集的保存通过参数判断数据库操作方式是新增还是更新。
        /// </summary>
        public bool SaveMain<T>(string cl_type, T info, XTCZYInfo CurrentUsr, ref string JLBH)
            where T : class
        {
            // Convenience overloads: they pass null for items, MSGID and bhzt where not given, and
            // all end in the full SaveMain below.
            return this.SaveMain(cl_type, info, (List<object>)null, null, CurrentUsr, null, ref  JLBH);
        }
        public bool SaveMain<T>(string cl_type, T info, XTCZYInfo CurrentUsr)
                   where T : class
        {
            // JLBH is local here, so the generated or existing number is not returned to the
            // caller.
            string JLBH = string.Empty;
            return this.SaveMain(cl_type, info, (List<object>)null, null, CurrentUsr, null, ref  JLBH);
        }

        public bool SaveMain<T>(string cl_type, T info, string MSGID, XTCZYInfo CurrentUsr, ref string JLBH)
            where T : class
        {
            return this.SaveMain(cl_type, info, (List<object>)null, MSGID, CurrentUsr, null, ref  JLBH);
        }

        public bool SaveMain<T>(string cl_type, T info, List<object> items, string MSGID, XTCZYInfo CurrentUsr, ref string JLBH)
            where T : class
        {
            return this.SaveMain(cl_type, info, items, MSGID, CurrentUsr, null, ref  JLBH);
        }
        public bool SaveMain<T>(string cl_type, T info, List<object> items, string MSGID, string CZYGRPID, string FDBH, string DEPTID, string JYFLID, XTCZYInfo CurrentUsr, ref string JLBH)
                    where T : class
        {

            // Forwards to the overload that also takes group, store, department and category ids
            // for the BFPUBManager counter call.
            return this.SaveMain(cl_type, info, items, MSGID, CZYGRPID, FDBH, DEPTID, JYFLID, CurrentUsr, null, ref  JLBH);
        }

        public bool SaveMain<T>(string cl_type, T info, List<object> items, string MSGID, XTCZYInfo CurrentUsr, string bhzt, ref string JLBH)
            where T : class
        {
            bool rst = false;
            int iResult = 0;
            // The table name from [ModelDescription] is the default counter key when bhzt is
            // empty; with neither set, UpdateBHZT is called with an empty name.
            Type myType = info.GetType();
            T tmpInfo = default(T);
            T searchInfo = Activator.CreateInstance<T>();
            string tableName = string.Empty;
            ModelDescription ModelDescriptionAttributes = (ModelDescription)Attribute.GetCustomAttribute(myType, typeof(ModelDescription));
            if (ModelDescriptionAttributes != null)
            {
                tableName = ModelDescriptionAttributes.TableName;
            }


            PropertyInfo[] attributes = myType.GetProperties();
            bool isPrimaryKey = false;
            object Value = null;
            bool isFirstBill = false;
            string searchSql = "";
            List<string> keyNames = new List<string>();
            List<string> keyValues = new List<string>();
            foreach (PropertyInfo att in attributes)
            {
                // Each [PrimaryKey] property is handled in declaration order. An empty key gets
                // the next counter value, written back into info as a string, and marks the save
                // as a new bill. A filled key is added to searchSql as " and NAME='value'" and
                // copied into searchInfo.
                isPrimaryKey = (att.GetCustomAttributes(typeof(PrimaryKey), false).Length > 0);
                Value = att.GetValue(info, null);
                if (isPrimaryKey)
                {
                    if (Value == null || Value.ToString() == "")
                    {
                        if (!string.IsNullOrEmpty(bhzt))
                        {
                            JLBH = this.UpdateBHZT(bhzt);
                        }
                        else
                        {
                            JLBH = this.UpdateBHZT(tableName);
                        }
                        att.SetValue(info, JLBH, null);
                        isFirstBill = true;
                    }
                    else
                    {
                        searchSql = searchSql + " and " + att.Name + "='" + Value.ToString().Replace("'", "''") + "'";
                        JLBH = Value.ToString();
                        searchInfo.GetType().GetProperty(att.Name).SetValue(searchInfo, Value, null);
                    }
                    keyNames.Add(att.Name);
                    // keyValues lines up with keyNames, so SaveItems can copy each header key into
                    // the detail property of the same name.
                    keyValues.Add(JLBH);
                }
            }

            // BFPUBManager is created even when MSGID is empty and it ends up unused.
            BFPUBManager manager = (BFPUBManager)this.GetPUBManager(typeof(BFPUBManager));


            if (isFirstBill)
            {
                // New bill: plain insert. With a MSGID the counter is registered even if the
                // insert affected no rows.
                iResult = dao.Insert(info);
                if (!string.IsNullOrEmpty(MSGID))
                {
                    // For JLBH below 100000000 this is JLBH padded with zeros to eight digits: 42
                    // gives 100000042 and then "00000042". JLBH must parse as an int.
                    string zt = (Convert.ToInt32(JLBH) + 100000000).ToString().Substring(1);
                    manager.IncDJZTCount(MSGID, JLBH, "0", zt, "0");
                }
            }
            else
            {
                // The stored row is read before the update so infoChange can compare old and new
                // values; an update that affects no rows falls back to an insert.
                tmpInfo = (T)dao.SelectObject(searchInfo);
                iResult = dao.Update(info);
                if (iResult <= 0)
                {
                    iResult = dao.Insert(info);
                }
            }



            // Details and change notification run only if the header write affected at least one
            // row. For a new bill searchSql is empty, so no existing details are deleted before
            // the inserts.
            if (iResult > 0)
            {
                if (items != null && items.Count > 0)
                {
                    SaveItems(keyNames, keyValues, items, searchSql);
                }

                if (!string.IsNullOrEmpty(MSGID))
                {
                    // tmpInfo stays null for new bills, so infoChange then receives no old value.
                    manager.infoChange(JLBH, cl_type, tmpInfo, info, CurrentUsr, MSGID);
                }
                rst = true;
            }
            return rst;
        }



        /// <summary>
        /// Same flow as the overload above; the difference is that the counter call carries the
        /// extra ids and runs after the insert-or-update instead of straight after the insert.
        /// </summary>
        public bool SaveMain<T>(string cl_type, T info, List<object> items, string MSGID, string CZYGRPID, string FDBH, string DEPTID, string JYFLID, XTCZYInfo CurrentUsr, string bhzt, ref string JLBH)
            where T : class
        {
            bool rst = false;
            int iResult = 0;
            Type myType = info.GetType();
            T tmpInfo = default(T);
            T searchInfo = Activator.CreateInstance<T>();
            string tableName = string.Empty;
            ModelDescription ModelDescriptionAttributes = (ModelDescription)Attribute.GetCustomAttribute(myType, typeof(ModelDescription));
            if (ModelDescriptionAttributes != null)
            {
                tableName = ModelDescriptionAttributes.TableName;
            }


            PropertyInfo[] attributes = myType.GetProperties();
            bool isPrimaryKey = false;
            object Value = null;
            bool isFirstBill = false;
            string searchSql = "";
            List<string> keyNames = new List<string>();
            List<string> keyValues = new List<string>();
            foreach (PropertyInfo att in attributes)
            {
                isPrimaryKey = (att.GetCustomAttributes(typeof(PrimaryKey), false).Length > 0);
                Value = att.GetValue(info, null);
                if (isPrimaryKey)
                {
                    if (Value == null || Value.ToString() == "")
                    {
                        if (!string.IsNullOrEmpty(bhzt))
                        {
                            JLBH = this.UpdateBHZT(bhzt);
                        }
                        else
                        {
                            JLBH = this.UpdateBHZT(tableName);
                        }
                        att.SetValue(info, JLBH, null);
                        isFirstBill = true;
                    }
                    else
                    {
                        searchSql = searchSql + " and " + att.Name + "='" + Value.ToString().Replace("'", "''") + "'";
                        JLBH = Value.ToString();
                        searchInfo.GetType().GetProperty(att.Name).SetValue(searchInfo, Value, null);
                    }
                    keyNames.Add(att.Name);
                    keyValues.Add(JLBH);
                }
            }


            BFPUBManager manager = (BFPUBManager)this.GetPUBManager(typeof(BFPUBManager));
            if (isFirstBill)
            {
                iResult = dao.Insert(info);
            }
            else
            {
                tmpInfo = (T)dao.SelectObject(searchInfo);
                iResult = dao.Update(info);
                if (iResult <= 0)
                {
                    iResult = dao.Insert(info);
                }
            }
            // Reached only for new bills with a MSGID, whatever the insert returned.
            if (isFirstBill && !string.IsNullOrEmpty(MSGID))
            {
                string zt = (Convert.ToInt32(JLBH) + 100000000).ToString().Substring(1);
                manager.IncDJZTCount(MSGID, JLBH, zt, DEPTID, CZYGRPID, FDBH, JYFLID);
            }


            if (iResult > 0)
            {
                if (items != null && items.Count > 0)
                {
                    SaveItems(keyNames, keyValues, items, searchSql);
                }

                if (!string.IsNullOrEmpty(MSGID))
                {
                    manager.infoChange(JLBH, cl_type, tmpInfo, info, CurrentUsr, MSGID);
                }
                rst = true;
            }
            return rst;
        }

        /// <summary>
        /// Replaces the detail rows. DeleteBeforeSave first removes the existing rows of every
        /// detail table matching the header keys; then each item's [PrimaryKey] properties whose
        /// names match a header key get that key's value, and the item is inserted. Key properties
        /// with other names keep their own values. Matching properties must accept a string. The
        /// method returns true whatever the inserts report.
        /// </summary>
        private bool SaveItems(List<string> keyName, List<string> keyValue, List<object> list, string prams)
        {
            bool bResult = true;

            DeleteBeforeSave(list, prams);

            //先保存，然后修改。
            Type type;
            PropertyInfo[] arr;
            bool isPrimaryKey = false;
            foreach (object item in list)
            {
                type = item.GetType();

                //获得该对象属性集合
                arr = type.GetProperties();
                isPrimaryKey = false;
                //获得该对象所指定属性的属性值
                foreach (PropertyInfo proInfo in arr)
                {
                    isPrimaryKey = (proInfo.GetCustomAttributes(typeof(PrimaryKey), false).Length > 0);
                    if (isPrimaryKey)
                    {
                        int al = 0;
                        for (al = 0; al < keyName.Count; al++)
                        {
                            if (proInfo.Name.Equals(keyName[al]))
                            {
                                proInfo.SetValue(item, keyValue[al], null);
                            }
                        }
                    }
                }
                dao.Insert(item);
            }

            return bResult;
        }

        private bool DeleteBeforeSave(List<object> list, string prams)
        {
            // Without a key filter nothing is deleted, which is the case for new bills.
            if (string.IsNullOrEmpty(prams)) return true;
            // Walks a reversed copy, so the caller's list keeps its order. Each table is deleted
            // once, in the order in which its items first appear from the end. Items without
            // [ModelDescription] are skipped.
            List<object> pl = new List<object>(list.ToArray());
            pl.Reverse();
            List<string> dels = new List<string>();

            foreach (var item in pl)
            {

                var type = item.GetType();
                string tableName = string.Empty;
                ModelDescription model = (ModelDescription)Attribute.GetCustomAttribute(type, typeof(ModelDescription));
                if (model != null)
                {
                    tableName = model.TableName;
                    if (!dels.Contains(tableName))
                    {
                        dels.Add(tableName);
                        // The filter text from SaveMain starts with " and ", so it appends
                        // straight after "where 1=1".
                        var sql = "delete " + tableName + " where 1=1 " + prams;
                        this.DataProvider.ExecuteNonQuery(sql, null);
                    }



                }

            }

            return true;
        }

        /// <summary>
        /// 批量删除，主要物流用到批量删除
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public bool DeleteList(List<object> list, XTCZYInfo CurrentUsr)
        {
            // Version without MSGID: deletes only and skips the counter update.
            return this.DeleteList("", list, CurrentUsr);
        }
        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="MSGID"></param>
        /// <param name="list"></param>
        /// <param name="CurrentUsr"></param>
        /// <returns></returns>
        public bool DeleteList(string MSGID, List<object> list, XTCZYInfo CurrentUsr)
        {
            bool rst = true;
            // Items are deleted in reverse of the given order through a reversed copy.
            List<object> pl = new List<object>(list.ToArray());
            pl.Reverse();
            foreach (object item in pl)
            {
                dao.Delete(item);
            }
            // With a MSGID the list must not be empty, because list[0] is read. Only the first
            // item's first [PrimaryKey] property is used as JLBH, and JLBH stays "" when that key
            // is empty.
            if (!string.IsNullOrEmpty(MSGID))
            {
                //暂时没有考虑多个组成明细的情况。
                object firstBill = list[0];
                Type type = firstBill.GetType();
                BFPUBManager manager = (BFPUBManager)this.GetPUBManager(typeof(BFPUBManager));
                PropertyInfo[] arr = type.GetProperties();
                bool isPrimaryKey = false;
                string JLBH = "";
                object Value = null;
                foreach (PropertyInfo proInfo in arr)
                {
                    isPrimaryKey = (proInfo.GetCustomAttributes(typeof(PrimaryKey), false).Length > 0);
                    Value = proInfo.GetValue(firstBill, null);
                    if (isPrimaryKey)
                    {
                        if (Value != null && Value.ToString() != "")
                        {
                            JLBH = Value.ToString();
                        }
                        break;
                    }
                }

                // Decrements the counter on the PUB provider after all deletes have been issued.
                manager.DecDJZTCount(MSGID, JLBH, "");
            }
            return rst;
        }

        /// <summary>
        /// 删除业务信息。
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool DeleteInfo<T>(T info, XTCZYInfo CurrentUsr) where T : class
        {
            // Passes empty cl_type and MSGID, so no change record is written.
            return this.DeleteInfo("", "", info, CurrentUsr);
        }

        public bool DeleteInfo<T>(string cl_type, string MSGID, T info, XTCZYInfo CurrentUsr) where T : class
        {
            bool rst = true;

            //执行删除
            string JLBH = "";
            // searchInfo carries only the non-empty key values of info, and JLBH receives the last
            // of them.
            T searchInfo = this.GetSearchObject(info, out JLBH);
            //判断删除前单据是否存在。
            T tmpInfo = (T)dao.SelectObject(searchInfo);
            // The old row is read first so the change record still has it after the delete.
            dao.Delete(info);
            //这句话只在删除时使用一次。
            if (!string.IsNullOrEmpty(cl_type) && !string.IsNullOrEmpty(MSGID))
            {
                BFPUBManager manager = (BFPUBManager)this.GetPUBManager(typeof(BFPUBManager));
                // The new value is passed as default(T), which is null for the class constraint.
                manager.infoChange<T>(JLBH, cl_type, tmpInfo, default(T), CurrentUsr, MSGID);
            }

            return rst;
        }

        /// <summary>
        /// 组成查询信息接口。
        /// </summary>
        /// <param name="info"></param>
        /// <param name="JLBH"></param>
        /// <returns></returns>
        public T GetSearchObject<T>(T info, out string JLBH) where T : class
        {
            // Returns a new T with only the non-empty [PrimaryKey] values copied over, leaving
            // every other property at its constructor default. JLBH is the last such key in
            // property order, or "" when none is set.
            JLBH = "";
            T searchInfo = Activator.CreateInstance<T>();
            Type myType = info.GetType();


            PropertyInfo[] attributes = myType.GetProperties();
            bool isPrimaryKey = false;
            object Value = null;
            foreach (PropertyInfo att in attributes)
            {
                isPrimaryKey = (att.GetCustomAttributes(typeof(PrimaryKey), false).Length > 0);
                Value = att.GetValue(info, null);
                if (isPrimaryKey && Value != null && Value.ToString() != "")
                {
                    searchInfo.GetType().GetProperty(att.Name).SetValue(searchInfo, Value, null);
                    JLBH = Value.ToString();
                }
            }
            return searchInfo;
        }

        public int GetLevelByCode(string code, string levelrule)
        {

            // levelrule is a string of digits, each the length one level adds; the method returns
            // the zero-based index of the level whose running total equals the code length.
            // Example: code "0102" with rule "222" gives totals 2, 4, 6; the match comes at i=1,
            // so level becomes 2 and 1 is returned.
            int allLength = code.Length;

            int tempLength = 0;
            int level = -1 ;
            for (int i = 0; i < levelrule.Length; i++)
            {
                tempLength = tempLength + int.Parse(levelrule[i].ToString());
                if (allLength == tempLength)
                {
                    level = ++i;
                    break;
                }
            }

            // With no match, level stays -1 and the result is -2. A non-digit in levelrule makes
            // int.Parse throw.
            return level - 1;
        }


        /// <summary>
        /// 公共门店权限
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        protected DataTable LicenseFd(DataTable dt)
        {
            // Needs a live HttpContext. The auth value comes from the request's fields first, then
            // from the m_AuthId cookie, and is "" if both are missing.
            string m_AuthId = System.Web.HttpContext.Current.Request["m_AuthId"];
            if (string.IsNullOrEmpty(m_AuthId))
            {
                m_AuthId = System.Web.HttpContext.Current.Request.Cookies["m_AuthId"] == null ? "" : System.Web.HttpContext.Current.Request.Cookies["m_AuthId"].Value;
            }
            string gh = string.Empty;
            if (!string.IsNullOrEmpty(m_AuthId))
            {
                try
                {
                    BaseUtilsNew.Security sec = new BaseUtilsNew.Security();
                    // Removes '#' characters, decrypts, and keeps the text before the first '#' as
                    // the user id. A decryption or split failure sets a fixed id that is passed on
                    // to the license lookup.
                    gh = BaseUtilsNew.DES.DesDecrypt(m_AuthId.Replace("#", ""), "YOUR_DES_KEY").Split('#')[0];
                }
                catch
                {
                    gh = "-9999999";
                }
            }
            // Clone copies only the schema, so an empty table with the same columns is returned
            // when the license call reports a message or gives no license.
            DataTable newDt = dt.Clone();
            //获取用户权限
            string outMsg = "";

            string sysid = ConfigurationManager.AppSettings["sysid"] == null ? "" : ConfigurationManager.AppSettings["sysid"].ToString();

            SystemLicense sl = LoginAuthorise.GetSystemLicense(sysid, ref outMsg, gh);
            //验证通过
            if (string.IsNullOrEmpty(outMsg))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (sl != null)
                    {
                        foreach (var istore in sl.StoreInfoList)
                        {
                            //存储编号是唯一的
                            if (istore.storeNo.Equals(dr["FDBH"].ToString()) && istore.storeName.Equals(dr["FDMC"].ToString()))
                            {
                                newDt.ImportRow(dr);
                                break;
                            }
                        }
                    }
                }
            }
            return newDt;
        }

        /// <summary>
        /// Maps rows to new T objects by matching column names to writable property names. Missing
        /// columns and DBNull leave the property at its default. Each value goes through
        /// Convert.ChangeType with the current culture, so the property type must be one ChangeType
        /// can convert to.
        /// </summary>
        public List<T> ConvertToModel<T>(DataTable dt) where T : new()
        {
            List<T> list = new List<T>();
            string tempName = "";
            foreach (DataRow dr in dt.Rows)
            {
                T t = new T();
                PropertyInfo[] propertys = t.GetType().GetProperties();//获得此模型的公共属性
                foreach (PropertyInfo pi in propertys)
                {
                    tempName = pi.Name;//将属性名称赋值给临时变量
                    if (dt.Columns.Contains(tempName) && pi.CanWrite)//检查DataTable是否包含此列，并且Model有此属性的set方法
                    {
                        object value = dr[tempName];//取出DataTable对于属性值
                        if (value != DBNull.Value)//将属性值
                            pi.SetValue(t, Convert.ChangeType(value, pi.PropertyType, System.Globalization.CultureInfo.CurrentCulture), null);
                    }
                }
                list.Add(t);
            }
            return list;
        }

        public List<T> GetObjectList<T>(T obj) where T : class
        {
            List<T> list = new List<T>();
            object[] objs = dao.SelectList(obj);
            foreach (object item in objs)
            {
                // "as T" turns items of another type into null entries instead of throwing.
                list.Add(item as T);
            }
            return list;
        }

        public List<T> GetObjectList<T>(int pageIndex, int pageSize, T obj) where T : class
        {
            List<T> list = new List<T>();
            // The DAO takes size before index, the reverse of this method's parameter order.
            object[] objs = dao.SelectList(pageSize, pageIndex, obj);
            foreach (object item in objs)
            {
                list.Add(item as T);
            }
            return list;
        }

        public int GetListCnt<T>(T obj) where T : class
        {
            return dao.SelectCnt(obj);
        }

        public T GetObject<T>(T obj) where T : class
        {
            // Returns the first match or null. It loads the full result list, so use GetListCnt
            // when only the count matters.
            T returnObj = default(T);
            object[] objs = dao.SelectList(obj);
            if (objs.Length > 0)
            {
                returnObj = objs[0] as T;
            }
            return returnObj;
        }


        public bool IsExistObject<T>(T obj) where T : class
        {
            bool ret = false;
            T returnObj = GetObject<T>(obj);
            if (returnObj != null)
            {
                ret = true;
            }
            return ret;
        }

        public int InsertObject<T>(T obj) where T : class
        {
            // Uses a fresh DAO from the provider instead of the shared field.
            DataProvider.DAO dao = _dataProvider.GetDao();
            return dao.Insert(obj);
        }

        public int UpdateObject<T>(T obj) where T : class
        {
            return dao.Update(obj);
        }

        public int DeleteObject<T>(T obj) where T : class
        {
            return dao.Delete(obj);
        }

        public bool IsExistRturnStatus<T>(T info, ref string status) where T : class
        {
            status = "";
            
            // The query result must have a "status" column; only the first row is read.
            DataTable dt = dao.Select(info);
            if (dt.Rows.Count > 0)
            {
                status = dt.Rows[0]["status"].ToString();
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Returns true when the requested action is allowed on an existing bill. A status of "1"
        /// blocks save, delete and exec, "2" blocks Qd and "3" blocks Zz; any other combination
        /// passes. msg holds the reason whenever false is returned.
        /// </summary>
        public bool IsExistRturnStatus<T>(T info, string type, ref string msg) where T : class
        {
            string status = "";
            msg = "";
            DataTable dt = dao.Select(info);

            if (dt.Rows.Count > 0)
            {
                status = dt.Rows[0]["status"].ToString();

                if (type == DjHandle.DJ_Save && status == "1")
                {
                    msg = "该单据已审核,不能修改保存。";
                    return false;
                }
                else if (type == DjHandle.DJ_Del && status == "1")
                {
                    msg = "该单据已审核,不能删除。";
                    return false;
                }
                else if (type == DjHandle.DJ_Exec && status == "1")
                {
                    msg = "该单据已审核,不能再次审核。";
                    return false;
                }
                else if (type == DjHandle.DJ_Qd && status == "2")
                {
                    msg = "该单据已启动,不能再次启动。";
                    return false;
                }
                else if (type == DjHandle.DJ_Zz && status == "3")
                {
                    msg = "该单据已终止,不能再次终止。";
                    return false;
                }
                else {
                    return true;
                }

            }
            else
            {
                // When no bill matches, each of the five known actions gets its own message; any
                // other type falls through to false with msg left "".
                if (type == DjHandle.DJ_Save)
                {
                    msg = "该单据不存在或已被删除,不能保存。";
                    return false;
                }
                else if (type == DjHandle.DJ_Del)
                {
                    msg = "该单据已删除,不能再次删除。";
                    return false;
                }
                else if (type == DjHandle.DJ_Exec)
                {
                    msg = "该单据已删除,不能审核。";
                    return false;
                }
                else if (type == DjHandle.DJ_Qd)
                {
                    msg = "该单据已删除,不能启动。";
                    return false;
                }
                else if (type == DjHandle.DJ_Zz)
                {
                    msg = "该单据已删除,不能启动。";
                    return false;
                }

            }

            return false;

        }



    }
}
