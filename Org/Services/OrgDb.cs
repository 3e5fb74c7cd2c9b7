/*
 * Helper over the PostgreSQL database named by the Org connection string. Scalar, Execute and
 * Query each open their own connection and close it before returning. Open and Command let a
 * caller run several commands on one connection. Arguments bind by position to @p0, @p1 and so on.
 */
namespace VALRELIO.Org.Services
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using Npgsql;

    /// <summary>
    /// 组织数据库（连接串 Org）
    /// </summary>
    internal static class OrgDb
    {
        public static NpgsqlConnection Open()
        {
            // Without an Org entry, ConnectionStrings returns null and this line throws
            // NullReferenceException.
            var conn = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["Org"].ConnectionString);
            conn.Open();
            return conn;
        }

        /// <summary>
        /// 创建命令，参数依次为 @p0、@p1……
        /// </summary>
        public static NpgsqlCommand Command(NpgsqlConnection conn, string sql, params object[] args)
        {
            var cmd = new NpgsqlCommand(sql, conn);
            for (int i = 0; i < args.Length; i++)
            {
                // null becomes DBNull.Value so it is sent as SQL NULL, and a string[] binds as one
                // array parameter.
                cmd.Parameters.AddWithValue("p" + i, args[i] ?? DBNull.Value);
            }
            return cmd;
        }

        public static object Scalar(string sql, params object[] args)
        {
            using (var conn = Open())
            {
                // ExecuteScalar returns null when there is no row and DBNull.Value when the first
                // column is NULL.
                return Command(conn, sql, args).ExecuteScalar();
            }
        }

        public static int Execute(string sql, params object[] args)
        {
            using (var conn = Open())
            {
                return Command(conn, sql, args).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 查询：每行为列名到值的字典，空值为null
        /// </summary>
        public static List<Dictionary<string, object>> Query(string sql, params object[] args)
        {
            // Every row is copied into memory before the connection closes, so the result stays
            // usable afterwards.
            var rows = new List<Dictionary<string, object>>();
            using (var conn = Open())
            using (var reader = Command(conn, sql, args).ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = new Dictionary<string, object>();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        // Keys are column names or aliases; if two columns share a name, the later
                        // one wins.
                        row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    }
                    rows.Add(row);
                }
            }
            return rows;
        }
    }
}
