/*
 * Stand-in for System.Data.SqlServerCe (SQL Server Compact), whose engine is Windows-only native
 * code. It hands the work on to SQLite through Mono.Data.Sqlite, with only the members the program
 * calls. Two SQL Server Compact forms become SQLite's: "SELECT TOP (n) ..." takes a LIMIT, and
 * "int NOT NULL IDENTITY(1,1)" an auto-numbered integer key; all other SQL goes through unchanged.
 * As with SQL Server Compact, a file made with a password opens only with it, and one made without
 * opens only without: the password's hash is kept in the file's user_version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeEngine
    {
        private string connectionString;

        public SqlCeEngine(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void CreateDatabase()
        {
            string path = SqlCeConnection.DataSource(connectionString);
            if (File.Exists(path))
                throw new IOException("The database file already exists: " + path);

            SqliteConnection.CreateFile(path);
            using (SqliteConnection con = new SqliteConnection("Data Source=" + path))
            {
                con.Open();
                using (SqliteCommand cmd = con.CreateCommand())
                {
                    cmd.CommandText = "PRAGMA user_version = " + SqlCeConnection.PasswordHash(connectionString);
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }

    public class SqlCeConnection
    {
        private string connectionString;
        internal SqliteConnection Sqlite;
        // Readers still open, ended by Close.
        internal List<SqlCeDataReader> Readers = new List<SqlCeDataReader>();

        public SqlCeConnection(string connectionString)
        {
            this.connectionString = connectionString;
        }

        private static string Value(string connectionString, string key)
        {
            foreach (string part in connectionString.Split(';'))
            {
                int i = part.IndexOf('=');
                if (i > 0 && part.Substring(0, i).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                    return part.Substring(i + 1).Trim();
            }
            return "";
        }

        // Data Source is joined with backslashes; SQLite needs the platform's separator.
        internal static string DataSource(string connectionString)
        {
            return Value(connectionString, "Data Source").Replace('\\', Path.DirectorySeparatorChar);
        }

        internal static int PasswordHash(string connectionString)
        {
            int hash = 0;
            foreach (char c in Value(connectionString, "Password"))
                hash = unchecked(hash * 31 + c);
            return hash;
        }

        public void Open()
        {
            Sqlite = new SqliteConnection("Data Source=" + DataSource(connectionString) + ";FailIfMissing=True;Default Timeout=30");
            Sqlite.Open();
            using (SqliteCommand cmd = Sqlite.CreateCommand())
            {
                cmd.CommandText = "PRAGMA user_version";
                if (Convert.ToInt32(cmd.ExecuteScalar()) != PasswordHash(connectionString))
                {
                    Sqlite.Close();
                    throw new InvalidOperationException("The password of the database file is not the one given.");
                }
            }
        }

        public void Close()
        {
            foreach (SqlCeDataReader dr in Readers)
                dr.Close();
            Readers.Clear();
            Sqlite.Close();
        }

        public SqlCeTransaction BeginTransaction()
        {
            return new SqlCeTransaction(Sqlite.BeginTransaction());
        }
    }

    public class SqlCeTransaction
    {
        internal SqliteTransaction Sqlite;

        internal SqlCeTransaction(SqliteTransaction transaction)
        {
            Sqlite = transaction;
        }

        public void Commit()
        {
            Sqlite.Commit();
        }
    }

    public class SqlCeParameterCollection : Dictionary<string, object>
    {
        public void AddWithValue(string name, object value)
        {
            this[name] = value;
        }
    }

    public class SqlCeCommand
    {
        private static readonly Regex Top = new Regex(@"^(\s*SELECT\s+)TOP\s*\(\s*(\d+)\s*\)", RegexOptions.IgnoreCase);

        public SqlCeConnection Connection { get; set; }
        public SqlCeTransaction Transaction { get; set; }
        public string CommandText { get; set; }
        public SqlCeParameterCollection Parameters { get; } = new SqlCeParameterCollection();

        // Each execution runs on its own SQLite command, so a new CommandText may be set while a
        // reader of the last one is still open.
        private SqliteCommand Create()
        {
            string sql = CommandText.Replace("int NOT NULL IDENTITY(1,1)", "INTEGER NOT NULL");
            Match top = Top.Match(sql);
            if (top.Success)
                sql = top.Groups[1].Value + sql.Substring(top.Length) + " LIMIT " + top.Groups[2].Value;

            SqliteCommand cmd = Connection.Sqlite.CreateCommand();
            cmd.CommandText = sql;
            if (Transaction != null)
                cmd.Transaction = Transaction.Sqlite;
            foreach (KeyValuePair<string, object> p in Parameters)
                cmd.Parameters.AddWithValue(p.Key, p.Value);
            return cmd;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = Create())
                return cmd.ExecuteNonQuery();
        }

        public SqlCeDataReader ExecuteReader()
        {
            SqliteCommand cmd = Create();
            SqlCeDataReader dr = new SqlCeDataReader(cmd, cmd.ExecuteReader());
            Connection.Readers.Add(dr);
            return dr;
        }
    }

    public class SqlCeDataReader
    {
        private SqliteCommand cmd;
        private SqliteDataReader dr;

        internal SqlCeDataReader(SqliteCommand cmd, SqliteDataReader dr)
        {
            this.cmd = cmd;
            this.dr = dr;
        }

        public object this[int index] { get { return dr[index]; } }
        public object this[string name] { get { return dr[name]; } }

        public bool Read()
        {
            return dr.Read();
        }

        public void Close()
        {
            dr.Close();
            cmd.Dispose();
        }
    }
}
