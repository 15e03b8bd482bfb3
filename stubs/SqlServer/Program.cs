// Stand-in for Microsoft SQL Server: command line, start-up scripts and the TCP listener.
// Usage: SqlServer --port N --data DIR [--script DBNAME=path.sql]... [--http PORT --rmo DBNAME]
// Each database (Initial Catalog) is the SQLite file DIR/<name>.db; a script runs only into a
// database whose file does not exist yet. --http serves the head office's calls (HeadOffice.cs) on
// the database named by --rmo.
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

int port = 1433, http = 0; string data = ".", rmo = "RMO";
var scripts = new List<(string db, string path)>();
for (int i = 0; i + 1 < args.Length; i += 2)
{
    switch (args[i])
    {
        case "--port": port = int.Parse(args[i + 1]); break;
        case "--data": data = args[i + 1]; break;
        case "--http": http = int.Parse(args[i + 1]); break;
        case "--rmo": rmo = args[i + 1]; break;
        case "--script":
            var kv = args[i + 1].Split('=', 2);
            if (kv.Length != 2) { Console.Error.WriteLine("--script expects DBNAME=path.sql"); return 2; }
            scripts.Add((kv[0], kv[1])); break;
        default: Console.Error.WriteLine("usage: SqlServer --port N --data DIR [--script DBNAME=path.sql]... [--http PORT --rmo DBNAME]"); return 2;
    }
}
Directory.CreateDirectory(data);

var fresh = scripts.Select(s => s.db.ToLowerInvariant()).Distinct().Where(db => !File.Exists(Path.Combine(data, db + ".db"))).ToHashSet();
foreach (var (db, path) in scripts)
{
    if (!fresh.Contains(db.ToLowerInvariant())) continue;
    using var session = new Session(data, db);
    var batches = Regex.Split(File.ReadAllText(path), @"^\s*GO\s*;?\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
    int failed = 0;
    for (int b = 0; b < batches.Length; b++)
    {
        if (batches[b].Trim() == "") continue;
        try { session.RunBatch(batches[b], new Ctx()); }
        catch (Exception e)
        {
            failed++;
            var head = batches[b].Trim().Split('\n')[0];
            Console.Error.WriteLine($"{path}: batch {b + 1} ({head.Trim()}): {e.Message}");
        }
    }
    Console.Error.WriteLine($"{path}: ran {batches.Length} batches into {db}, {failed} failed");
}

var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
if (http > 0) HeadOffice.Start(http, data, rmo);
Console.WriteLine($"listening on 127.0.0.1:{port}");
Console.Out.Flush();
while (true)
{
    var client = listener.AcceptTcpClient();
    client.NoDelay = true;
    new Thread(() => new TdsConnection(client, data).Run()) { IsBackground = true }.Start();
}
