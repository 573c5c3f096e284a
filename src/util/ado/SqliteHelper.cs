/*
 * Runs statements and queries with parameters on one SQLite file.
 */
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

namespace jaldemex.util.ado
{
    public class SqliteHelper
    {
        private readonly string connectionString;

        public SqliteHelper(string dbPath)
        {
            string path = dbPath.Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            connectionString = "Data Source=" + path;
        }

        private SqliteCommand command(SqliteConnection connection, string sql, object[] args)
        {
            SqliteCommand cmd = new SqliteCommand(sql, connection);
            for (int i = 0; i < args.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, args[i]);
            }
            return cmd;
        }

        /// <summary>Runs a statement whose values are @p0, @p1, ... in the order given.</summary>
        public int execute(string sql, params object[] args)
        {
            using (SqliteConnection connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                return command(connection, sql, args).ExecuteNonQuery();
            }
        }

        /// <summary>Runs a query the same way and gives each row as column name to value.</summary>
        public List<Dictionary<string, object>> query(string sql, params object[] args)
        {
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            using (SqliteConnection connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                using (SqliteDataReader reader = command(connection, sql, args).ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Dictionary<string, object> row = new Dictionary<string, object>();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            row[reader.GetName(i)] = reader.GetValue(i);
                        }
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }
    }
}
