// stubs/SqlServer: a working replacement for SQL Server, which can't be had here. It listens on
// 127.0.0.1 (port 1433 unless --port says otherwise), speaks TDS 7.4 to Mono's SqlClient as far as
// that client uses it (TdsConnection.cs) and hands the real work on to PostgreSQL: each catalog a
// connection string names is a PostgreSQL database of the same name in lower case (Databases.cs),
// each T-SQL batch goes through the translation (Executor), each stored procedure through Procedures.
//
//   dotnet SqlServer.dll [--port 1433] [--pg-host 127.0.0.1] [--pg-port 5433] [--pg-user postgres]
//                        [--pg-password ""] [--scripts Galsanex.Platform.Application/src/Data/Sql]
//                        [--make jalmevo,shared,features]
// --make: databases made (if missing) before it listens, so that no client's login (Connect Timeout=5)
// waits for a database to be made.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Npgsql;

namespace SqlServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 1433;
            var pg = new NpgsqlConnectionStringBuilder { Host = "127.0.0.1", Port = 5433, Username = "postgres" };
            string stubFolder = FindUp(AppContext.BaseDirectory, "SqlServer.csproj") ?? AppContext.BaseDirectory;
            string root = FindUp(AppContext.BaseDirectory, "Galsanex.sln");
            string make = null;
            string scripts = root == null ? null : Path.Combine(root, "Galsanex.Platform.Application", "src", "Data", "Sql");
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--port": port = int.Parse(value); i++; break;
                    case "--pg-host": pg.Host = value; i++; break;
                    case "--pg-port": pg.Port = int.Parse(value); i++; break;
                    case "--pg-user": pg.Username = value; i++; break;
                    case "--pg-password": pg.Password = value; i++; break;
                    case "--scripts": scripts = value; i++; break;
                    case "--make": make = value; i++; break;
                    default:
                        Console.Error.WriteLine("usage: SqlServer [--port N] [--pg-host H] [--pg-port N] [--pg-user U] [--pg-password P] [--scripts FOLDER] [--make DB,DB…]");
                        return 2;
                }
            }
            Databases.Configure(pg.ConnectionString, stubFolder, scripts);
            foreach (string database in (make ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                Databases.Open(database).Dispose();

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Log($"listening on 127.0.0.1:{port}, PostgreSQL at {pg.Host}:{pg.Port}, scripts in {scripts}");
            int spid = 50;
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                var connection = new TdsConnection(client, Interlocked.Increment(ref spid));
                new Thread(connection.Run) { IsBackground = true, Name = "tds-" + spid }.Start();
            }
        }

        public static void Log(string message)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + message);
        }

        static string FindUp(string folder, string file)
        {
            for (var dir = new DirectoryInfo(folder); dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, file)))
                    return dir.FullName;
            return null;
        }
    }
}
