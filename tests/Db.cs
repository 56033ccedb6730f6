/*
 * Runs the tests' own SQL through the data provider of the BFAPP connection and binds the extra
 * values as named parameters in order. Exec returns the provider's count of affected rows, and
 * Query returns the rows as a DataTable.
 */
using System.Collections.Generic;
using System.Data;
using BrireTo.Order.Manager.Manager_Base;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrireTo.Order.Manager.Tests
{
    /// <summary>
    /// The test's own rows in the database stand-in, written through the program's provider.
    /// </summary>
    static class Db
    {
        public static int Exec(string sql, params object[] values)
        {
            return BaseClass.GetDataprovider(DbConnection.BFAPP).ExecuteNonQuery(sql, Parameters(values));
        }

        public static DataTable Query(string sql, params object[] values)
        {
            return BaseClass.GetDataprovider(DbConnection.BFAPP).ExecuteTable(sql, Parameters(values));
        }

        /// <summary>
        /// values as @p0, @p1, ...
        /// </summary>
        static Dictionary<string, object> Parameters(object[] values)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            for (int i = 0; i < values.Length; i++)
            {
                // For example, the values (5, "x") become p0 = 5 and p1 = "x", so the SQL refers
                // to them as @p0 and @p1.
                parameters.Add("p" + i, values[i]);
            }
            return parameters;
        }
    }
}
