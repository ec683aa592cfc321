// SQL Server stand-in (stands in for Microsoft SQL Server): a small TDS server on a loopback port that hands
// the work to PostgreSQL. Usage:
//   dotnet SqlServerStandIn.dll [--port N] [--pg "<npgsql connection string>"]
//   dotnet SqlServerStandIn.dll [--pg "..."] --script file.sql [more.sql ...]   (runs T-SQL scripts, GO-separated)
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using SqlServerStandIn.Server;
using SqlServerStandIn.Tds;

int port = 14330;
string pg = Environment.GetEnvironmentVariable("STANDIN_PG") ?? "Host=127.0.0.1;Port=5432;Username=standin;Password=standin;Database=standin";
var scripts = new List<string>();
for (int i = 0; i < args.Length; i++)
{
    switch (args[i])
    {
        case "--port": port = int.Parse(args[++i]); break;
        case "--pg": pg = args[++i]; break;
        case "--script": while (i + 1 < args.Length && !args[i + 1].StartsWith("--")) scripts.Add(args[++i]); break;
        default: Console.Error.WriteLine($"unknown argument {args[i]}"); return 2;
    }
}
Session.PgConnectionString = pg;
using (var boot = new Npgsql.NpgsqlConnection(pg)) { boot.Open(); Engine.Bootstrap(boot); }

if (scripts.Count > 0) return RunScripts(scripts);

// Listens on loopback only, by default on 14330 rather than SQL Server's 1433.
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}");
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    client.NoDelay = true;
    new Thread(() => Session.Serve(client)) { IsBackground = true }.Start();
}

static int RunScripts(List<string> files)
{
    var session = Session.ForScript();
    try
    {
        foreach (var file in files)
        {
            var text = File.ReadAllText(file, Encoding.UTF8);
            // Only a bare GO line splits batches; unlike sqlcmd, "GO 3" is not a separator, so no
            // batch is repeated.
            var batches = Regex.Split(text, @"^[ \t]*GO[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            int n = 0;
            foreach (var batch in batches)
            {
                n++;
                if (batch.Trim().Length == 0) continue;
                var resp = new TdsResponse(null, session.Spid);
                if (!new Engine(session, resp).RunBatch(batch))
                {
                    Console.Error.WriteLine($"{file}: batch {n}: {resp.LastError}");
                    return 1;
                }
            }
            Console.WriteLine($"{file}: {n} batches run");
        }
        return 0;
    }
    finally { session.Close(); }
}
