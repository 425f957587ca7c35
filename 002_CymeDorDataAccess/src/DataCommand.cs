/*
 * Central gateway to one SQLite file, CymeDor.db, in the application's base directory; each
 * data-access class here reaches it as DataCommand.Instance. The lazily created singleton holds
 * only the connection string. Each call opens its own SQLiteConnection, runs one Dapper call and
 * disposes the connection, so calls share no connection or transaction. BulkExecuteNonQuery is the
 * only method that opens a transaction, and it wraps a whole sequence of parameter objects in it.
 */
using System;
using System.Collections.Generic;
using Dapper;
using System.Data.SQLite;

namespace CymeDor.DataAccess
{
    public sealed class DataCommand
    {
        /// <summary>
        /// The constructor builds this connection string once, and nothing in the class changes it
        /// afterwards.
        /// </summary>
        private string dbPath = "";
        private static readonly object padlock = new object();
        private static DataCommand instance = null;

        private DataCommand()
        {
            // Uses the application's base directory rather than the working directory, so the same
            // file is found wherever the process starts.
            var pt = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CymeDor.db");

            dbPath = "Data Source=" + pt + ";Version=3;";
        }

        public static DataCommand Instance
        {
            get
            {
                // Double-checked locking: once the instance exists, the outer test skips the lock.
                // The ?? inside the lock stops two threads that both saw null from building two
                // instances.
                if (instance == null)
                {
                    lock (padlock)
                    {
                        instance = instance ?? new DataCommand();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// 批量执行非查询，不能用于返回SqlDataReader的方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sql"></param>
        /// <param name="items"></param>
        /// <returns></returns>
        public bool BulkExecuteNonQuery<T>(string sql, IEnumerable<T> items)
        {
            bool result = false;
            SQLiteConnection connection = null;
            SQLiteTransaction transaction = null;

            try
            {
                // Opens a fresh connection for each batch, and begins the transaction on that
                // connection before the statement runs.
                connection = new SQLiteConnection(dbPath);
                connection.Open();
                transaction = connection.BeginTransaction();
                // Given a sequence, Dapper runs the statement once per item, using that item's
                // properties as parameters.
                SqlMapper.Execute(connection, sql, items);
                transaction.Commit();

                // Callers never see false: the method either returns true here or throws from the
                // catch.
                result = true;
                return result;
            }
            catch (Exception ex)
            {
                // transaction is still null if opening the connection or beginning the transaction
                // failed, so there is nothing to roll back.
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Closes the connection on success and on failure alike.
                if (connection != null)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// 执行非查询
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public int ExecuteNonQuery(string sql)
        {
            using (SQLiteConnection connection = new SQLiteConnection(dbPath))
            {
                // Dapper opens the closed connection for the call and returns the number of
                // affected rows.
                return SqlMapper.Execute(connection, sql);
            }
        }

        public int ExecuteNonQuery<T>(string sql, T obj)
        {
            using (SQLiteConnection connection = new SQLiteConnection(dbPath))
            {
                return SqlMapper.Execute(connection, sql, obj);
            }
        }

        public Object ExecuteScalar<T>(string sql, T obj = null) where T : class
        {
            using (SQLiteConnection connection = new SQLiteConnection(dbPath))
            {
                // A null obj runs the SQL with no parameters. The result is the first column of
                // the first row.
                if (obj == null)
                    return SqlMapper.ExecuteScalar(connection, sql);
                else return SqlMapper.ExecuteScalar(connection, sql, obj);

            }
        }

        public Object ExecuteScalar(string sql)
        {
            using (SQLiteConnection connection = new SQLiteConnection(dbPath))
            {
                return SqlMapper.ExecuteScalar(connection, sql);

            }
        }

        /// <summary>
        /// 没有参数查询
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sql"></param>
        /// <returns></returns>
        public IEnumerable<T> Query<T>(string sql)
        {
            using (SQLiteConnection connection = new SQLiteConnection(dbPath))
            {
                // Dapper buffers results by default, so the rows are read into memory before the
                // using block disposes the connection.
                return SqlMapper.Query<T>(connection, sql);
            }
        }

        public IEnumerable<T> Query<T>(string sql, object param)
        {
            using (SQLiteConnection connection = new SQLiteConnection(dbPath))
            {
                return SqlMapper.Query<T>(connection, sql, param);
            }
        }

        public IEnumerable<T> Query<T, T2>(string sql, T2 param)
        {
            using (SQLiteConnection connection = new SQLiteConnection(dbPath))
            {
                // T2 only fixes the parameter type at compile time; the call itself is the same as
                // in the object overload.
                return SqlMapper.Query<T>(connection, sql, param);
            }
        }

        /// <summary>
        /// 没有参数查询
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public IEnumerable<dynamic> Query(string sql)
        {
            using (SQLiteConnection connection = new SQLiteConnection(dbPath))
            {
                return SqlMapper.Query<dynamic>(connection, sql);
            }
        }
    }
}
