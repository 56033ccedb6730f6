/*
 * Integer-coded enumerations that name database connections, data providers and database types.
 */
namespace BrireTo.Order.Manager.Manager_Base
{
    /// <summary>
    /// 数据库连接类型
    /// </summary>
    public enum DbConnection : int
    {
        BFAPP = -1,
        BFPUB = 0,
        BFCXGL = 103,
        BFPOS = 301,
        BFB2C = 420
    }

    /// <summary>
    /// The numbering matches DbType from MySql through PostgreSQL, but value 2 is skipped here, so
    /// Sqlite has a code only in DbType.
    /// </summary>
    public enum EnumDataProvider : int
    {
        MySqlDataProvider = 0,
        SqlServerDataProvider = 1,
        OracleDataProvider = 3,
        PostgreSqlDataProvider = 4,
        PolarDBOracleProvider = 5
    }

    /// <summary>
    /// 数据库类型
    /// </summary>
    public enum DbType
    {
        MySql = 0,
        SqlServer = 1,
        Sqlite = 2,
        Oracle = 3,
        PostgreSQL = 4,
        PolarDB = 5
    }
}
