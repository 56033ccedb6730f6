namespace BrireTo.Order.Model
{
    /// <summary>
    /// SAAS账套的数据库连接信息
    /// </summary>
    public class ConfigInfo
    {
        /// <summary>
        /// 数据库连接类型(DbConnection)的值
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// 数据库类型(DbType)的值
        /// </summary>
        public string DB_TYPE { get; set; }
        public string CONN_STR { get; set; }
        public string MC { get; set; }
        public string PWD { get; set; }
    }
}
