// stubs/SqlServer (the replacement for SQL Server that hands on to PostgreSQL): the PostgreSQL
// databases. Each catalog a client names is a database of the same name in lower case; one that
// doesn't exist is made on first use, one at a time: prelude.sql and membership.sql (PostgreSQL, beside
// this file), then the platform's T-SQL scripts for that catalog (Galsanex.Platform.Application's src/Data/Sql/<catalog>/*.sql,
// by name, each batch between GO lines through Executor). It is made under a passing name and renamed
// when ready, so a database half made (the program stopped meanwhile) is never taken for a made one.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Npgsql;

namespace SqlServer
{
    public static class Databases
    {
        static string server, stubFolder, scripts;
        static readonly object making = new object();
        static readonly ConcurrentDictionary<string, bool> ready = new ConcurrentDictionary<string, bool>();

        public static void Configure(string connectionString, string stubFolder, string scripts)
        {
            server = connectionString;
            Databases.stubFolder = stubFolder;
            Databases.scripts = scripts;
        }

        /// <summary>An open connection to the catalog's database, made first if there is none.</summary>
        public static NpgsqlConnection Open(string catalog)
        {
            string name = catalog.Trim('[', ']', ' ').ToLowerInvariant();
            if (!ready.ContainsKey(name))
                lock (making)
                    if (!ready.ContainsKey(name))
                    {
                        Make(name);
                        ready[name] = true;
                    }
            return OpenPlain(name);
        }

        static NpgsqlConnection OpenPlain(string database, bool pooling = true)
        {
            var b = new NpgsqlConnectionStringBuilder(server) { Database = database, Pooling = pooling };
            var c = new NpgsqlConnection(b.ConnectionString);
            c.Open();
            return c;
        }

        static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        static void Make(string name)
        {
            using var admin = OpenPlain("postgres", false);
            using (var exists = new NpgsqlCommand("SELECT 1 FROM pg_database WHERE datname = @n", admin))
            {
                exists.Parameters.AddWithValue("n", name);
                if (exists.ExecuteScalar() != null)
                    return;
            }
            string passing = name + "__making";
            Program.Log($"making database {name}");
            Run(admin, $"DROP DATABASE IF EXISTS {Quote(passing)} WITH (FORCE)");
            Run(admin, $"CREATE DATABASE {Quote(passing)}");

            var session = new Session { Database = name };
            session.Open = n => n.Trim('[', ']', ' ').ToLowerInvariant() == name ? OpenPlain(passing, false) : Open(n);
            session.Connection = OpenPlain(passing, false);
            try
            {
                foreach (string file in new[] { "prelude.sql", "membership.sql" })
                {
                    string path = Path.Combine(stubFolder, file);
                    if (!File.Exists(path))
                        continue;
                    try
                    {
                        Run(session.Connection, File.ReadAllText(path));
                    }
                    catch (NpgsqlException e)
                    {
                        Program.Log($"{name}: {file}: {e.Message}");
                    }
                }
                string folder = scripts == null || !Directory.Exists(scripts) ? null
                    : Directory.GetDirectories(scripts).FirstOrDefault(d => string.Equals(Path.GetFileName(d), name, StringComparison.OrdinalIgnoreCase));
                if (folder != null)
                    foreach (string path in Directory.GetFiles(folder, "*.sql").OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal))
                    {
                        int n = 0;
                        foreach (string batch in SplitOnGo(File.ReadAllText(path)))
                        {
                            n++;
                            var sink = new LogSink($"{name}: {Path.GetFileName(path)} batch {n}", batch);
                            try
                            {
                                Executor.Run(session, batch, Array.Empty<SqlParam>(), sink);
                            }
                            catch (Exception e)
                            {
                                sink.Error(50000, e.Message);
                            }
                        }
                    }
            }
            finally
            {
                session.Transaction?.Dispose();
                session.Connection.Dispose();
            }
            Run(admin, $"ALTER DATABASE {Quote(passing)} RENAME TO {Quote(name)}");
            Program.Log($"database {name} made");
        }

        static void Run(NpgsqlConnection c, string sql)
        {
            using var command = new NpgsqlCommand(sql, c) { CommandTimeout = 0 };
            command.ExecuteNonQuery();
        }

        /// <summary>A T-SQL script's batches: the text between lines that hold only GO.</summary>
        static IEnumerable<string> SplitOnGo(string script)
        {
            var batch = new StringBuilder();
            foreach (string line in script.Replace("\r\n", "\n").Split('\n'))
            {
                if (string.Equals(line.Trim(), "GO", StringComparison.OrdinalIgnoreCase))
                {
                    if (batch.ToString().Trim().Length > 0)
                        yield return batch.ToString();
                    batch.Clear();
                }
                else
                    batch.Append(line).Append('\n');
            }
            if (batch.ToString().Trim().Length > 0)
                yield return batch.ToString();
        }

        /// <summary>Where a script's batches send what they give back: errors go to the log.</summary>
        sealed class LogSink : IResultSink
        {
            readonly string where, batch;

            public LogSink(string where, string batch)
            {
                this.where = where;
                this.batch = batch;
            }

            public void Rows(IReadOnlyList<ResultColumn> columns, IEnumerable<object[]> rows)
            {
                foreach (var _ in rows)
                {
                }
            }

            public void Done(long rowCount)
            {
            }

            public void Error(int number, string message, byte severity = 16)
            {
                string text = batch.Trim();
                if (text.Length > 2000)
                    text = text.Substring(0, 2000) + " …";
                if (severity > 10)
                    Program.Log($"{where}: error {number}: {message}\n    in: {text.Replace("\n", "\n        ")}");
            }
        }
    }
}
