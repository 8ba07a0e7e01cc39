/*
 * Runs one SQL text on a SQLite connection string and returns a changed-row count, the first
 * value, or a loaded DataTable. Each public method makes its own connection under using and gets
 * its command from Command, which opens the connection and binds the parameters, so no connection
 * outlives a call.
 */
using System;
using System.Data;
using Microsoft.Data.Sqlite;

namespace DMS.DBCommon
{
    /// <summary>
    /// Runs SQL on a SQLite store; each call opens and closes its own connection.
    /// </summary>
    public static class SQLiteHelper
    {
        /// <summary>
        /// 执行语句，返回影响行数
        /// </summary>
        public static int ExecuteNonQuery(string conn, string sql, params SqliteParameter[] parameters)
        {
            using SqliteConnection connection = new SqliteConnection(conn);
            return Command(connection, sql, parameters).ExecuteNonQuery();
        }

        /// <summary>
        /// 执行语句，返回第一行第一列
        /// </summary>
        public static object ExecuteScalar(string conn, string sql, params SqliteParameter[] parameters)
        {
            using SqliteConnection connection = new SqliteConnection(conn);
            return Command(connection, sql, parameters).ExecuteScalar();
        }

        /// <summary>
        /// 执行查询，返回结果表
        /// </summary>
        public static DataTable ExecuteDataTable(string conn, string sql, params SqliteParameter[] parameters)
        {
            using SqliteConnection connection = new SqliteConnection(conn);
            using SqliteDataReader reader = Command(connection, sql, parameters).ExecuteReader();
            DataTable dt = new DataTable();
            // Load drains the reader while the connection is still open, so the table stays usable
            // after both are disposed.
            dt.Load(reader);
            return dt;
        }

        private static SqliteCommand Command(SqliteConnection connection, string sql, SqliteParameter[] parameters)
        {
            connection.Open();
            SqliteCommand cmd = new SqliteCommand(sql, connection);
            foreach (SqliteParameter p in parameters)
            {
                // A null Value is replaced with DBNull, so a null string argument is stored as SQL
                // NULL.
                p.Value ??= DBNull.Value;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }
    }
}
