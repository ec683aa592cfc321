// SQL Server stand-in (stands in for Microsoft SQL Server): the server commands the project sends —
// sp_who, KILL, BACKUP/RESTORE DATABASE, sp_spaceused, sp_change_users_login, ALTER USER, DBCC.
using System.Globalization;
using System.Text;
using Npgsql;
using SqlServerStandIn.Tds;

namespace SqlServerStandIn.Server;

public sealed partial class Engine
{
    const string BackupHeader = "-- SQL Server stand-in backup, format 1";

    object? Arg(CommandStatement c, int i, Scope scope)
    {
        if (i >= c.Arguments.Count) return null;
        var a = c.Arguments[i];
        if (a is string str && str.StartsWith('@'))
        {
            if (!scope.TryGetValue(str[1..], out var v)) throw new SqlError(137, $"Must declare the scalar variable \"{str}\".");
            return v.Value;
        }
        return a;
    }

    string DbArg(CommandStatement c, int i, Scope scope)
    {
        var v = Arg(c, i, scope);
        string db = v == null ? s.Database : TdsType.ToText(v).Trim().Trim('[', ']');
        if (!DatabaseExists(s, db))
            throw new SqlError(911, $"Database '{db}' does not exist. Make sure that the name is entered correctly.");
        return db;
    }

    void RunCommand(CommandStatement c, Scope scope, byte doneToken)
    {
        switch (c.Command.ToUpperInvariant())
        {
            case "SP_WHO": SpWho(doneToken); return;
            case "KILL":
                {
                    int spid = Convert.ToInt32(Arg(c, 0, scope), CultureInfo.InvariantCulture);
                    if (spid == s.Spid) throw new SqlError(6104, "Cannot use KILL to kill your own process.");
                    var target = Session.Find(spid) ?? throw new SqlError(6106, $"Process ID {spid} is not an active process ID.");
                    target.Kill(s.Pg);
                    break;
                }
            case "BACKUP": Backup(DbArg(c, 0, scope), TdsType.ToText(Arg(c, 1, scope) ?? "")); break;
            case "RESTORE": Restore(DbArg(c, 0, scope), TdsType.ToText(Arg(c, 1, scope) ?? "")); break;
            case "SP_SPACEUSED": SpaceUsed(doneToken); return;
            // These commands do nothing here and only report done, where SQL Server would change
            // the login mapping, the default schema or the usage counts.
            case "SP_CHANGE_USERS_LOGIN" or "ALTER_USER_DEFAULT_SCHEMA" or "DBCC_UPDATEUSAGE": break;
            case "DBCC_SHRINKDATABASE": Shrink(DbArg(c, 0, scope)); break;
            default: throw new SqlError(2812, $"Could not find stored procedure '{c.Command}'.");
        }
        r.Done(doneToken, TdsResponse.DoneMore, 0, 0);
    }

    void Send(byte doneToken, List<ResultColumn> cols, List<object?[]> rows)
    {
        r.ColMetadata(cols);
        foreach (var row in rows) r.Row(cols, row);
        r.Done(doneToken, TdsResponse.DoneMore | TdsResponse.DoneCount, TdsResponse.CmdSelect, rows.Count);
    }

    void SpWho(byte doneToken)
    {
        var cols = new List<ResultColumn>
        {
            new("spid", TdsType.Int(2)), new("ecid", TdsType.Int(2)), new("status", TdsType.NVarChar()),
            new("loginame", TdsType.NVarChar()), new("hostname", TdsType.NVarChar()), new("blk", TdsType.NVarChar()),
            new("dbname", TdsType.NVarChar()), new("cmd", TdsType.NVarChar()), new("request_id", TdsType.Int(4)),
        };
        // blk is always "0" here; SQL Server reports the spid of the blocking session.
        var rows = Session.All.Select(x => new object?[]
        {
            (short)x.Spid, (short)0, x.Busy ? "runnable" : "sleeping", x.Login, x.Host, "0    ",
            x.Database, x.Busy ? x.Command : "AWAITING COMMAND", 0,
        }).ToList();
        Send(doneToken, cols, rows);
    }

    List<string> Tables(string db)
    {
        using var c = Command("SELECT c.relname FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace " +
            "WHERE n.nspname = @s AND c.relkind IN ('r', 'p') ORDER BY c.relname", null);
        c.Parameters.AddWithValue("s", Translator.PgSchemaOf(db));
        var list = new List<string>();
        using var rd = c.ExecuteReader();
        while (rd.Read()) list.Add(rd.GetString(0));
        return list;
    }

    static string Quote(string id) => "\"" + id.Replace("\"", "\"\"") + "\"";

    void Backup(string db, string file)
    {
        string schema = Quote(Translator.PgSchemaOf(db));
        StreamWriter w;
        try { w = new StreamWriter(file, false, new UTF8Encoding(false)); }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or ArgumentException or NotSupportedException)
        {
            throw new SqlError(3201, $"Cannot open backup device '{file}'. Operating system error ({e.Message}). BACKUP DATABASE is terminating abnormally.");
        }
        using (w)
        {
            w.WriteLine(BackupHeader);
            w.WriteLine("DATABASE " + db);
            foreach (var t in Tables(db))
            {
                w.WriteLine("TABLE " + t);
                using (var rd = s.Pg.BeginTextExport($"COPY {schema}.{Quote(t)} TO STDOUT"))
                {
                    string? line;
                    while ((line = rd.ReadLine()) != null) w.WriteLine(line);
                }
                w.WriteLine("\\.");
            }
            w.WriteLine("END");
        }
        r.Info(3014, $"BACKUP DATABASE successfully processed.");
    }

    void Restore(string db, string file)
    {
        string[] lines;
        try { lines = File.ReadAllLines(file, Encoding.UTF8); }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or ArgumentException or NotSupportedException)
        {
            throw new SqlError(3201, $"Cannot open backup device '{file}'. Operating system error ({e.Message}). RESTORE DATABASE is terminating abnormally.");
        }
        if (lines.Length < 2 || lines[0] != BackupHeader || lines[^1] != "END")
            throw new SqlError(3241, $"The media family on device '{file}' is incorrectly formed. SQL Server cannot process this media family. RESTORE DATABASE is terminating abnormally.");
        string schema = Quote(Translator.PgSchemaOf(db));
        var existing = Tables(db);
        var own = s.Tx == null ? s.Pg.BeginTransaction() : null;
        try
        {
            Guarded(() =>
            {
                // Empties and refills the tables the database already has; unlike SQL Server, it
                // never creates the database or its tables, and a table in the backup that is
                // missing here fails with 3154.
                if (existing.Count > 0)
                    using (var c = Command("TRUNCATE " + string.Join(", ", existing.Select(t => schema + "." + Quote(t))), null)) c.ExecuteNonQuery();
                for (int i = 2; i < lines.Length - 1; i++)
                {
                    if (!lines[i].StartsWith("TABLE ")) throw new SqlError(3241, $"The backup file '{file}' is damaged near line {i + 1}.");
                    string t = lines[i][6..];
                    if (!existing.Contains(t))
                        throw new SqlError(3154, $"The backup set holds table '{t}', which database '{db}' does not have. RESTORE DATABASE is terminating abnormally.");
                    using var wr = s.Pg.BeginTextImport($"COPY {schema}.{Quote(t)} FROM STDIN");
                    for (i++; i < lines.Length - 1 && lines[i] != "\\."; i++) wr.Write(lines[i] + "\n");
                }
                return 0;
            });
            own?.Commit();
        }
        catch { own?.Rollback(); throw; }
        finally { own?.Dispose(); }
        r.Info(3014, "RESTORE DATABASE successfully processed.");
    }

    void SpaceUsed(byte doneToken)
    {
        long bytes, data = 0, index = 0;
        using (var c = Command("SELECT coalesce(sum(pg_total_relation_size(c.oid)), 0), coalesce(sum(pg_relation_size(c.oid)), 0), " +
            "coalesce(sum(pg_indexes_size(c.oid)), 0) FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace " +
            "WHERE n.nspname = @s AND c.relkind IN ('r', 'p', 'm')", null))
        {
            c.Parameters.AddWithValue("s", Translator.PgSchemaOf(s.Database));
            using var rd = c.ExecuteReader();
            rd.Read();
            bytes = Convert.ToInt64(rd.GetValue(0)); data = Convert.ToInt64(rd.GetValue(1)); index = Convert.ToInt64(rd.GetValue(2));
        }
        var ci = CultureInfo.InvariantCulture;
        string Mb(long b) => (b / 1048576.0).ToString("0.00", ci) + " MB";
        string Kb(long b) => (b / 1024).ToString(ci) + " KB";
        // unallocated space is always 0 MB here.
        Send(doneToken, [new("database_name", TdsType.NVarChar()), new("database_size", TdsType.NVarChar()), new("unallocated space", TdsType.NVarChar())],
            [[s.Database, Mb(bytes), Mb(0)]]);
        Send(doneToken, [new("reserved", TdsType.NVarChar()), new("data", TdsType.NVarChar()), new("index_size", TdsType.NVarChar()), new("unused", TdsType.NVarChar())],
            [[Kb(bytes), Kb(data), Kb(index), Kb(Math.Max(0, bytes - data - index))]]);
    }

    void Shrink(string db)
    {
        if (s.Tx != null) return; // VACUUM can't run inside a transaction block
        var tables = Tables(db);
        if (tables.Count == 0) return;
        string schema = Quote(Translator.PgSchemaOf(db));
        using var c = Command("VACUUM " + string.Join(", ", tables.Select(t => schema + "." + Quote(t))), null);
        c.ExecuteNonQuery();
    }
}
