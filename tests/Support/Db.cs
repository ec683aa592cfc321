/*
 * Gives tests a way to reach the local test databases and to put them back to a known state. Every
 * connection string is built from one port, and Execute, Scalar and Count all go through Run,
 * which opens a new connection for each call and binds arguments as @p0, @p1 and so on. Reset
 * finds tables by scanning the script folder's .sql files for USE and CREATE TABLE lines,
 * truncates them database by database, then replays the rows script batch by batch. Test
 * parallelization is turned off for the whole assembly, so a reset cannot run while another test
 * reads the same tables.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Caltevex.Bmt.Tests.Support
{
    /// <summary>
    /// The databases of the SQL Server stand-in (started by build-and-test.sh, port STANDIN_PORT or 14330),
    /// created from 001_Caltevex/Database. <see cref="Reset"/> empties every table and puts back the rows a new
    /// installation has, so each test starts from the same state.
    /// </summary>
    public static class Db
    {
        /// <summary>
        /// Read once, when the class is first used; the environment variable wins if set, otherwise
        /// 14330 is used.
        /// </summary>
        public static readonly string Port = Environment.GetEnvironmentVariable("STANDIN_PORT") ?? "14330";

        public static string Connection(string database)
        {
            return string.Format("Data Source=127.0.0.1,{0};Initial Catalog={1};User ID=sa;Password=standin;Connect Timeout=10", Port, database);
        }

        public static string Master => Connection("MSTDB");
        public static string Tran1 => Connection("TRANDB1");
        public static string Tran3 => Connection("TRANDB3");
        public static string Work => Connection("WKDB");
        public static string Server => Connection("master");

        public static string ScriptFolder
        {
            get
            {
                var dir = AppDomain.CurrentDomain.BaseDirectory;
                // Walks up from the test binaries' folder until a folder holds the scripts; if no
                // ancestor does, GetDirectoryName returns null at the root and Path.Combine
                // throws.
                while (!Directory.Exists(Path.Combine(dir, "001_Caltevex", "Database")))
                {
                    dir = Path.GetDirectoryName(dir);
                }
                return Path.Combine(dir, "001_Caltevex", "Database");
            }
        }

        /// <summary>Empties every table the scripts create, then runs the scripts' start-up rows again.</summary>
        public static void Reset()
        {
            foreach (var group in Tables().GroupBy(t => t.Database))
            {
                // All truncates for one database go in a single batch, one per line; for example,
                // two tables in WKDB give one Execute with two TRUNCATE lines.
                Execute(group.Key, string.Join("\r\n", group.Select(t => "TRUNCATE TABLE NEBLT.[" + t.Table + "]")));
            }
            // Runs only after every truncate, so the start-up rows go into empty tables.
            RunScript(Path.Combine(ScriptFolder, "07_rows.sql"));
        }

        public static void Execute(string database, string sql, params object[] parameters)
        {
            Run(database, sql, parameters, command => command.ExecuteNonQuery());
        }

        public static object Scalar(string database, string sql, params object[] parameters)
        {
            return Run(database, sql, parameters, command => command.ExecuteScalar());
        }

        private static T Run<T>(string database, string sql, object[] parameters, Func<SqlCommand, T> execute)
        {
            using (var connection = new SqlConnection(Connection(database)))
            using (var command = new SqlCommand(sql, connection))
            {
                for (var i = 0; i < parameters.Length; i++)
                {
                    // Null arguments become DBNull so the server sees NULL; AddWithValue infers
                    // the SQL type from each value's .NET type.
                    command.Parameters.AddWithValue("@p" + i, parameters[i] ?? DBNull.Value);
                }
                connection.Open();
                return execute(command);
            }
        }

        public static int Count(string database, string table, string where = null, params object[] parameters)
        {
            // The table name and the where text are pasted into the SQL as written; only the
            // values are bound, and the where text refers to them as @p0, @p1, for example
            // Count(Work, "T", "Id = @p0", 5).
            return Convert.ToInt32(Scalar(database, "SELECT COUNT(*) FROM NEBLT.[" + table + "]" + (where == null ? string.Empty : " WHERE " + where), parameters));
        }

        private static void RunScript(string path)
        {
            // Batches run against master until a USE line names another database, and that choice
            // carries into later batches.
            var database = "master";
            // Splits at lines holding only GO, because GO is a batch separator for client tools
            // and not T-SQL that the server accepts.
            foreach (var batch in Regex.Split(File.ReadAllText(path), @"^\s*GO\s*$", RegexOptions.Multiline))
            {
                var use = Regex.Match(batch, @"^\s*USE\s+\[(\w+)\]\s*$", RegexOptions.Multiline);
                if (use.Success)
                {
                    database = use.Groups[1].Value;
                }
                // Skips empty batches and batches holding only a USE line, since the database it
                // names is already applied by choosing the connection.
                if (batch.Trim().Length > 0 && !(use.Success && batch.Trim() == use.Value.Trim()))
                {
                    Execute(database, batch);
                }
            }
        }

        private static IEnumerable<(string Database, string Table)> Tables()
        {
            foreach (var file in Directory.GetFiles(ScriptFolder, "*.sql").OrderBy(f => f))
            {
                // Each file starts in master, so a CREATE TABLE belongs to the last USE above it
                // in the same file.
                var database = "master";
                foreach (var line in File.ReadLines(file))
                {
                    var use = Regex.Match(line, @"^\s*USE\s+\[(\w+)\]");
                    if (use.Success)
                    {
                        database = use.Groups[1].Value;
                    }
                    // Finds only tables written as NEBLT.[name] at the start of a line.
                    var table = Regex.Match(line, @"^\s*CREATE TABLE NEBLT\.\[([^\]]+)\]");
                    if (table.Success)
                    {
                        yield return (database, table.Groups[1].Value);
                    }
                }
            }
        }
    }
}
