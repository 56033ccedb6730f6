// Stand-in for the maker's DataProvider library (not served by any registry): the provider
// interface that the managers call. Only the members the program calls.
using System.Collections.Generic;
using System.Data;

namespace DataProvider
{
    public interface IDataProvider
    {
        /// <summary>
        /// false turns transactions off: BeginTransaction, CommitTransaction and AbortTransaction
        /// then do nothing and every command commits by itself.
        /// </summary>
        void HasTransaction(bool hasTransaction);

        DAO GetDao();

        void BeginTransaction();
        void BeginTransaction(int time);
        void BeginTransaction(int time, IsolationLevel iso);
        void CommitTransaction();
        void AbortTransaction();

        /// <summary>
        /// parameters: named values, written in the SQL as @name; may be null.
        /// </summary>
        int ExecuteNonQuery(string sql, IDictionary<string, object> parameters);

        DataTable ExecuteTable(string sql);
        DataTable ExecuteTable(string sql, IDictionary<string, object> parameters);

        /// <summary>
        /// One page of the rows of sql; pages are numbered from 1.
        /// </summary>
        DataTable ExecuteTable(int pageIndex, int pageSize, string sql);
        DataTable ExecuteTable(int pageSize, int pageIndex, string sql, IDictionary<string, object> parameters);
    }
}
