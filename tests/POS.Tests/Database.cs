using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Data.SqlClient;
using Xunit;
using POS;

namespace POS.Tests
{
    /// <summary>
    /// Starts the SQL Server replacement (stubs/SqlServer) on a free port with a scratch database
    /// made from db/schema.sql, and points the program's SysVar.sLocalCon at it; the same server
    /// plays the head office (database RMO from db/schema.sql and db/headoffice.sql) over HTTP on
    /// another free port, which the store's Parameter_Pos.FWebServiceUrl points at.
    /// </summary>
    public sealed class Database : IDisposable
    {
        public static readonly string Root = FindRoot();
        private readonly Process server;
        private readonly string dataDir;

        public Database()
        {
            int port = FreePort(), http = FreePort();
            dataDir = Path.Combine(Path.GetTempPath(), "pos-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataDir);
            string dll = Path.Combine(Root, "stubs", "SqlServer", "bin", "Debug", "net10.0", "SqlServer.dll");
            var info = new ProcessStartInfo("dotnet",
                string.Format("\"{0}\" --port {1} --data \"{2}\" --script POS=\"{3}\" --script RMO=\"{3}\" --script RMO=\"{4}\" --http {5} --rmo RMO",
                    dll, port, dataDir, Path.Combine(Root, "db", "schema.sql"), Path.Combine(Root, "db", "headoffice.sql"), http))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            server = Process.Start(info);
            string line;
            while ((line = server.StandardOutput.ReadLine()) != null && !line.StartsWith("listening")) { }
            if (line == null) throw new InvalidOperationException("SQL Server replacement did not start: " + server.StandardError.ReadToEnd());
            SysVar.sLocalCon = new SqlConnectionStringBuilder
            {
                DataSource = "127.0.0.1," + port,
                InitialCatalog = "POS",
                UserID = "sa",
                Password = "pos",
            }.ConnectionString;
            DataHelperLocal.ExecuteSQL("update Parameter_Pos set FWebServiceUrl=@url", new SqlParameter("@url", "http://127.0.0.1:" + http + "/"));
        }

        public void Dispose()
        {
            try { server.Kill(); server.WaitForExit(5000); } catch (InvalidOperationException) { }
            SqlConnection.ClearAllPools();
            try { Directory.Delete(dataDir, true); } catch (IOException) { }
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "db", "schema.sql")))
                dir = Path.GetDirectoryName(dir);
            return dir ?? throw new DirectoryNotFoundException("db/schema.sql not found above " + AppDomain.CurrentDomain.BaseDirectory);
        }
    }

    /// <summary>
    /// One database for the whole run; tests that share it run one after another.
    /// </summary>
    [CollectionDefinition("db")]
    public class DatabaseCollection : ICollectionFixture<Database>
    {
    }
}
