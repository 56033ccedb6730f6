// Stand-in for the maker's DataProvider library (not served by any registry): the MySQL provider,
// handing on to the NuGet package MySqlConnector.
using System.Collections.Generic;
using System.Data;
using MySqlConnector;

namespace DataProvider
{
    public class MySqlDataProvider : IDataProvider
    {
        private readonly string connectionString;
        private bool hasTransaction = true;
        private MySqlConnection connection;
        private MySqlTransaction transaction;
        private int commandTimeout;

        public MySqlDataProvider(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void HasTransaction(bool hasTransaction)
        {
            this.hasTransaction = hasTransaction;
        }

        public DAO GetDao()
        {
            return new DAO(this);
        }

        public void BeginTransaction()
        {
            BeginTransaction(0, IsolationLevel.Unspecified);
        }

        public void BeginTransaction(int time)
        {
            BeginTransaction(time, IsolationLevel.Unspecified);
        }

        public void BeginTransaction(int time, IsolationLevel iso)
        {
            if (!hasTransaction || transaction != null) return;
            commandTimeout = time;
            connection = new MySqlConnection(connectionString);
            connection.Open();
            transaction = connection.BeginTransaction(iso);
        }

        public void CommitTransaction()
        {
            if (transaction == null) return;
            transaction.Commit();
            EndTransaction();
        }

        public void AbortTransaction()
        {
            if (transaction == null) return;
            transaction.Rollback();
            EndTransaction();
        }

        private void EndTransaction()
        {
            transaction.Dispose();
            connection.Dispose();
            transaction = null;
            connection = null;
        }

        public int ExecuteNonQuery(string sql, IDictionary<string, object> parameters)
        {
            return Run(sql, parameters, command => command.ExecuteNonQuery());
        }

        public DataTable ExecuteTable(string sql)
        {
            return ExecuteTable(sql, null);
        }

        public DataTable ExecuteTable(string sql, IDictionary<string, object> parameters)
        {
            return Run(sql, parameters, command =>
            {
                DataTable table = new DataTable();
                using (MySqlDataAdapter adapter = new MySqlDataAdapter(command))
                {
                    adapter.Fill(table);
                }
                return table;
            });
        }

        public DataTable ExecuteTable(int pageIndex, int pageSize, string sql)
        {
            return ExecuteTable(pageSize, pageIndex, sql, null);
        }

        public DataTable ExecuteTable(int pageSize, int pageIndex, string sql, IDictionary<string, object> parameters)
        {
            return ExecuteTable(sql + " limit " + pageSize + " offset " + (pageIndex - 1) * pageSize, parameters);
        }

        private T Run<T>(string sql, IDictionary<string, object> parameters, System.Func<MySqlCommand, T> action)
        {
            MySqlConnection conn = transaction != null ? connection : new MySqlConnection(connectionString);
            try
            {
                if (transaction == null) conn.Open();
                using (MySqlCommand command = new MySqlCommand(sql, conn, transaction))
                {
                    if (commandTimeout > 0 && transaction != null) command.CommandTimeout = commandTimeout;
                    if (parameters != null)
                    {
                        foreach (KeyValuePair<string, object> p in parameters)
                        {
                            command.Parameters.AddWithValue(p.Key, p.Value ?? System.DBNull.Value);
                        }
                    }
                    return action(command);
                }
            }
            finally
            {
                if (transaction == null) conn.Dispose();
            }
        }
    }
}
