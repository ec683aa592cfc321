// SQL Server stand-in (stands in for Microsoft SQL Server): runs translated T-SQL statements on the
// session's PostgreSQL connection and writes the results as TDS tokens.
using System.Globalization;
using System.Text.Json;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;
using SqlServerStandIn.Tds;

namespace SqlServerStandIn.Server;

/// <summary>
/// Runs T-SQL batches and RPC requests for one session against its PostgreSQL connection and
/// transaction, writing the results as TDS tokens. The translator turns the text into statements,
/// and RunList and RunOne walk them. Variables live in case-insensitive scopes, and Command binds
/// only those the SQL names. Stored procedures and original column names are kept in the standin
/// schema tables that Bootstrap creates, and the procedure and column-name lookups read those
/// tables.
/// </summary>
public sealed class Variable
{
    public object? Value;
    public NpgsqlDbType PgType = NpgsqlDbType.Unknown;
    public string SqlType = "";
    public TdsType? Tds;      // RPC parameter type (for output values)
    public bool Output;
}

public sealed class Scope() : Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);

/// <summary>Thrown to send a SQL Server error and stop the batch.</summary>
public sealed class SqlError(int number, string message) : Exception(message)
{
    public int Number { get; } = number;
}

public sealed partial class Engine(Session session, TdsResponse resp)
{
    public const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
    public static ITSqlTranslator Translator { get; } = new Translation.TSqlTranslator();

    sealed class Frame { public bool Returned; public int Status; }

    readonly Session s = session;
    readonly TdsResponse r = resp;

    /// <summary>Creates the stand-in's own catalog (procedures, original column names) and master.</summary>
    public static void Bootstrap(NpgsqlConnection pg)
    {
        using var cmd = new NpgsqlCommand(
            "CREATE SCHEMA IF NOT EXISTS standin;" +
            "CREATE TABLE IF NOT EXISTS standin.columns(pg_schema text, pg_table text, pg_column text, original_name text, sql_type text, ordinal int);" +
            "CREATE TABLE IF NOT EXISTS standin.procedures(pg_schema text, pg_name text, database text, schema text, name text, parameters text, body text, PRIMARY KEY(pg_schema, pg_name));" +
            $"CREATE SCHEMA IF NOT EXISTS \"{Translator.PgSchemaOf("master")}\";", pg);
        cmd.ExecuteNonQuery();
    }

    public static bool DatabaseExists(Session s, string db)
    {
        using var cmd = new NpgsqlCommand("SELECT count(*) FROM pg_namespace WHERE nspname = @n", s.Pg, s.Tx);
        cmd.Parameters.AddWithValue("n", Translator.PgSchemaOf(db));
        return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
    }

    TranslationContext Context(string database, IEnumerable<string> parameterNames) =>
        new() { Database = database, ParameterNames = parameterNames.ToList() };

    // ---------------------------------------------------------------- batches and RPC

    /// <summary>A SQL batch: its statements' tokens and a final DONE.</summary>
    public bool RunBatch(string sql) => RunText(sql, new Scope(), Done, true);

    bool RunText(string sql, Scope scope, byte doneToken, bool final)
    {
        bool ok;
        try
        {
            var statements = Translator.Translate(sql, Context(s.Database, scope.Keys));
            ok = RunList(statements, scope, doneToken, null);
        }
        catch (TSqlException e) { SendError(e.Number, e.Message); ok = false; }
        catch (SqlError e) { SendError(e.Number, e.Message); ok = false; }
        catch (StopBatch e) { ok = e.Ok; }
        if (final) r.Done(doneToken, ok ? TdsResponse.DoneFinal : TdsResponse.DoneError, 0, 0);
        return ok;
    }

    void SendError(int number, string message)
    {
        if (s.Attention) return; // cancelled: the attention acknowledgement ends it
        if (Environment.GetEnvironmentVariable("STANDIN_TRACE") == "1") Console.WriteLine($"[{s.Spid}] error {number}: {message}");
        r.Error(number, message);
    }

    /// <summary>An RPC request: sp_executesql or a procedure called by name.</summary>
    public void RunRpc(byte[] data, bool trace = false)
    {
        var rd = new TdsReader(data);
        rd.SkipAllHeaders();
        while (!rd.AtEnd)
        {
            string? name = null; int procId = 0;
            int nameLen = rd.UInt16();
            if (nameLen == 0xFFFF) procId = rd.UInt16(); else name = rd.Unicode(nameLen);
            rd.UInt16(); // option flags
            var pars = new List<(string Name, bool Output, TdsType Type, object? Value)>();
            while (!rd.AtEnd && rd.Data[rd.Pos] != 0x80 && rd.Data[rd.Pos] != 0xFF)
            {
                string pname = rd.BVarChar();
                byte status = rd.Byte();
                var type = TdsType.Read(rd);
                pars.Add((pname, (status & 1) != 0, type, type.ReadValue(rd)));
            }
            if (trace) Console.WriteLine($"[{s.Spid}] rpc {name ?? procId.ToString()}: " + string.Join(", ", pars.Select(p => $"{p.Name}={p.Value}")));
            bool more = !rd.AtEnd;
            if (more) rd.Byte();
            RunOneRpc(name, procId, pars, more);
        }
    }

    void RunOneRpc(string? name, int procId, List<(string Name, bool Output, TdsType Type, object? Value)> pars, bool more)
    {
        ushort moreBit = more ? TdsResponse.DoneMore : (ushort)0;
        string bare = name == null ? "" : Regex.Replace(name, @"[\[\]]", "");
        if (bare.StartsWith("sys.", StringComparison.OrdinalIgnoreCase)) bare = bare[4..];
        var scope = new Scope();
        int first = 0;
        bool execSql = procId == 10 || bare.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase);
        if (execSql) first = 2;
        else if (name == null) { r.Error(2812, $"The stand-in serves only sp_executesql among the special procedures (id {procId})."); r.Done(DoneProc, (ushort)(TdsResponse.DoneError | moreBit), 0, 0); return; }
        for (int i = first; i < pars.Count; i++)
        {
            var p = pars[i];
            string vn = p.Name.TrimStart('@');
            scope[vn] = new Variable { Value = p.Value, PgType = p.Type.PgType, Tds = p.Type, Output = p.Output };
        }
        bool ok;
        int status = 0;
        s.Command = execSql ? "EXECUTE" : bare.ToUpperInvariant();
        if (execSql)
        {
            string sql = pars.Count > 0 ? pars[0].Value as string ?? "" : "";
            ok = RunText(sql, scope, DoneInProc, false);
        }
        else
        {
            var parts = bare.Split('.');
            var exec = new ExecStatement
            {
                Name = parts[^1],
                Schema = parts.Length > 1 ? parts[^2] : null,
                Database = parts.Length > 2 && parts[^3] != "" ? parts[^3] : null,
                Arguments = pars.Select(p => new ExecArgument { ParameterName = p.Name.TrimStart('@'), Variable = p.Name.TrimStart('@') }).ToList(),
            };
            try { ok = RunProcedure(exec, scope, scope, out status, false); }
            catch (TSqlException e) { SendError(e.Number, e.Message); ok = false; }
            catch (SqlError e) { SendError(e.Number, e.Message); ok = false; }
            catch (StopBatch) { ok = false; }
            catch (PostgresException e) { SendError(ErrorNumber(e), ErrorMessage(e)); ok = false; }
        }
        if (!ok) { r.Done(DoneProc, (ushort)(TdsResponse.DoneError | moreBit), 0, 0); return; }
        r.ReturnStatus(status);
        ushort ordinal = 0;
        for (int i = first; i < pars.Count; i++, ordinal++)
        {
            var p = pars[i];
            if (!p.Output) continue;
            var v = scope[p.Name.TrimStart('@')];
            r.ReturnValue(ordinal, p.Name, p.Type, v.Value);
        }
        r.Done(DoneProc, moreBit, 0, 0);
    }

    // ---------------------------------------------------------------- statements

    bool RunList(List<Statement> statements, Scope scope, byte doneToken, Frame? frame)
    {
        foreach (var st in statements)
        {
            if (s.Attention) return false;
            // The first error ends the list, and with it the batch or procedure. SQL Server goes
            // on to the next statement after statement-level errors such as a key violation,
            // unless XACT_ABORT is on.
            try
            {
                RunOne(st, scope, doneToken, frame);
            }
            catch (SqlError e) { SendError(e.Number, e.Message); return false; }
            catch (TSqlException e) { SendError(e.Number, e.Message); return false; }
            catch (PostgresException e) { SendError(ErrorNumber(e), ErrorMessage(e)); return false; }
            catch (Exception e) when (s.Attention && e is NpgsqlException or OperationCanceledException) { return false; }
            if (frame?.Returned == true) return true;
        }
        return true;
    }

    void RunOne(Statement st, Scope scope, byte doneToken, Frame? frame)
    {
        switch (st)
        {
            case PgStatement p: RunPg(p, scope, doneToken); break;
            case UseStatement u:
                if (!DatabaseExists(s, u.Database))
                    throw new SqlError(911, $"Database '{u.Database}' does not exist. Make sure that the name is entered correctly.");
                var old = s.Database;
                s.Database = u.Database;
                r.EnvChange(1, u.Database, old);
                r.Info(5701, $"Changed database context to '{u.Database}'.");
                r.Done(doneToken, TdsResponse.DoneMore, 0, 0);
                break;
            case ExecStatement e:
                {
                    RunProcedure(e, scope, null, out int status, true);
                    if (e.ReturnVariable != null) SetVar(scope, e.ReturnVariable, status, "int");
                    break;
                }
            case IfStatement i:
                {
                    var cond = Scalar(i.Condition, scope);
                    bool yes = cond is bool b ? b : cond != null && Convert.ToInt64(cond, CultureInfo.InvariantCulture) != 0;
                    if (!RunList(yes ? i.Then : i.Else, scope, doneToken, frame)) throw new StopBatch(false);
                    break;
                }
            case SetVariableStatement v:
                {
                    object? value = v.Value == null ? null : Scalar(v.Value, scope);
                    string type = v.SqlType;
                    if (type == "" && scope.TryGetValue(v.Variable, out var existing)) type = existing.SqlType;
                    SetVar(scope, v.Variable, value, type);
                    break;
                }
            case ReturnStatement ret:
                if (frame == null) { r.Done(doneToken, TdsResponse.DoneMore, 0, 0); throw new StopBatch(true); }
                frame.Returned = true;
                frame.Status = ret.Value == null ? 0 : Convert.ToInt32(Scalar(ret.Value, scope) ?? 0, CultureInfo.InvariantCulture);
                break;
            case CreateDatabaseStatement c:
                {
                    if (DatabaseExists(s, c.Name))
                        throw new SqlError(1801, $"Database '{c.Name}' already exists. Choose a different database name.");
                    Execute($"CREATE SCHEMA \"{Translator.PgSchemaOf(c.Name)}\"");
                    r.Done(doneToken, TdsResponse.DoneMore, 0, 0);
                    break;
                }
            case CreateProcedureStatement c: CreateProcedure(c); r.Done(doneToken, TdsResponse.DoneMore, 0, 0); break;
            case CommandStatement c: RunCommand(c, scope, doneToken); break;
            default: throw new SqlError(40000, $"Statement {st.GetType().Name} is not served by the stand-in.");
        }
    }

    /// <summary>Ends a batch quietly (RETURN at batch level, or an error already sent inside IF).</summary>
    sealed class StopBatch(bool ok) : Exception { public bool Ok { get; } = ok; }

    void SetVar(Scope scope, string name, object? value, string sqlType)
    {
        var (v, t) = Coerce(value, sqlType);
        if (scope.TryGetValue(name, out var existing))
        {
            existing.Value = v;
            if (sqlType != "" || existing.PgType == NpgsqlDbType.Unknown) existing.PgType = t;
            if (sqlType != "") existing.SqlType = sqlType;
        }
        else scope[name] = new Variable { Value = v, PgType = t, SqlType = sqlType };
    }

    /// <summary>Converts a value to a declared T-SQL type; returns the value and its Npgsql type.</summary>
    public static (object? Value, NpgsqlDbType Type) Coerce(object? value, string sqlType)
    {
        if (value is DBNull) value = null;
        var m = Regex.Match(sqlType.ToLowerInvariant(), @"^\s*(\w+)\s*(?:\(\s*(\w+)\s*(?:,\s*(\d+)\s*)?\))?");
        string baseType = m.Success ? m.Groups[1].Value : "";
        var ci = CultureInfo.InvariantCulture;
        if (baseType == "") return (value, InferType(value));
        // Here date and datetime2 both become timestamp, so a date keeps a time part, unlike SQL
        // Server's date type. Character types fall to Unknown and are kept as text.
        NpgsqlDbType type = baseType switch
        {
            "int" or "integer" => NpgsqlDbType.Integer,
            "bigint" => NpgsqlDbType.Bigint,
            "smallint" or "tinyint" => NpgsqlDbType.Smallint,
            "bit" => NpgsqlDbType.Boolean,
            "decimal" or "numeric" or "money" or "smallmoney" => NpgsqlDbType.Numeric,
            "float" => NpgsqlDbType.Double,
            "real" => NpgsqlDbType.Real,
            "datetime" or "smalldatetime" or "datetime2" or "date" => NpgsqlDbType.Timestamp,
            "varbinary" or "binary" or "image" => NpgsqlDbType.Bytea,
            _ => NpgsqlDbType.Unknown,
        };
        if (value == null) return (null, type);
        // A string converts to bit true only for 1, true or TRUE. SQL Server also turns any other
        // non-zero number string, such as '2', into 1.
        object v = type switch
        {
            NpgsqlDbType.Integer => Convert.ToInt32(value is string s1 ? decimal.Parse(s1.Trim(), ci) : value, ci),
            NpgsqlDbType.Bigint => Convert.ToInt64(value is string s2 ? decimal.Parse(s2.Trim(), ci) : value, ci),
            NpgsqlDbType.Smallint => Convert.ToInt16(value is string s3 ? decimal.Parse(s3.Trim(), ci) : value, ci),
            NpgsqlDbType.Boolean => value is bool b ? b : value is string s4 ? s4.Trim() is "1" or "true" or "TRUE" : Convert.ToInt64(value, ci) != 0,
            NpgsqlDbType.Numeric => RoundTo(Convert.ToDecimal(value is string s5 ? decimal.Parse(s5.Trim(), NumberStyles.Float, ci) : value, ci), m.Groups[3].Value),
            NpgsqlDbType.Double => Convert.ToDouble(value, ci),
            NpgsqlDbType.Real => Convert.ToSingle(value, ci),
            NpgsqlDbType.Timestamp => TdsType.ToDateTime(value),
            NpgsqlDbType.Bytea => value as byte[] ?? System.Text.Encoding.UTF8.GetBytes(TdsType.ToText(value)),
            _ => PadChar(TdsType.ToText(value), baseType, m.Groups[2].Value),
        };
        return (v, type);
    }

    /// <summary>
    /// A missing scale leaves the value unrounded, so decimal, decimal(10) and money keep every
    /// digit. SQL Server rounds the first two to scale 0 and money to four places.
    /// </summary>
    static decimal RoundTo(decimal d, string scale) => scale == "" ? d : Math.Round(d, int.Parse(scale), MidpointRounding.AwayFromZero);

    /// <summary>
    /// Without a length the text is kept whole. SQL Server gives char or varchar declared with no
    /// length a length of 1 and truncates to it.
    /// </summary>
    static string PadChar(string s, string baseType, string len)
    {
        if (!int.TryParse(len, out int n)) return s;
        if (s.Length > n) s = s[..n];
        return baseType is "char" or "nchar" ? s.PadRight(n) : s;
    }

    static NpgsqlDbType InferType(object? v) => v switch
    {
        int => NpgsqlDbType.Integer,
        long => NpgsqlDbType.Bigint,
        short or byte => NpgsqlDbType.Smallint,
        decimal => NpgsqlDbType.Numeric,
        double => NpgsqlDbType.Double,
        float => NpgsqlDbType.Real,
        bool => NpgsqlDbType.Boolean,
        DateTime => NpgsqlDbType.Timestamp,
        byte[] => NpgsqlDbType.Bytea,
        Guid => NpgsqlDbType.Uuid,
        _ => NpgsqlDbType.Unknown,
    };

    // ---------------------------------------------------------------- PostgreSQL statements

    NpgsqlCommand Command(string sql, Scope? scope, bool unknownAsText = false)
    {
        var cmd = new NpgsqlCommand(sql, s.Pg, s.Tx) { CommandTimeout = 0 };
        if (scope != null)
            foreach (var (name, v) in scope)
            {
                if (!Mentions(sql, name)) continue;
                var p = new NpgsqlParameter { ParameterName = name };
                object? value = v.Value;
                var type = v.PgType;
                if (type == NpgsqlDbType.Unknown)
                {
                    if (value != null && value is not string) { value = TdsType.ToText(value); }
                    if (unknownAsText) type = NpgsqlDbType.Text;
                }
                p.NpgsqlDbType = type;
                p.Value = value ?? DBNull.Value;
                cmd.Parameters.Add(p);
            }
        return cmd;
    }

    static bool Mentions(string sql, string name)
    {
        int i = 0;
        while ((i = sql.IndexOf("@" + name, i, StringComparison.OrdinalIgnoreCase)) >= 0)
        {
            int end = i + name.Length + 1;
            bool boundaryBefore = i == 0 || sql[i - 1] != '@';
            bool boundaryAfter = end >= sql.Length || !(char.IsLetterOrDigit(sql[end]) || sql[end] == '_');
            if (boundaryBefore && boundaryAfter) return true;
            i = end;
        }
        return false;
    }

    /// <summary>Runs work inside a savepoint when a transaction is open, so that an error keeps the
    /// transaction usable (as SQL Server does for most errors).</summary>
    T Guarded<T>(Func<T> work)
    {
        if (s.Tx == null) return work();
        s.Tx.Save("standin_stmt");
        try
        {
            var result = work();
            s.Tx.Release("standin_stmt");
            return result;
        }
        catch
        {
            try { s.Tx.Rollback("standin_stmt"); } catch { }
            throw;
        }
    }

    void Execute(string sql) => Guarded(() => { using var c = Command(sql, null); return c.ExecuteNonQuery(); });

    /// <summary>Runs a statement with parameters, retrying once with text-typed strings when PostgreSQL
    /// can't infer a parameter's type.</summary>
    T WithCommand<T>(string sql, Scope scope, Func<NpgsqlCommand, T> work)
    {
        try
        {
            return Guarded(() => { using var c = Command(sql, scope); s.Current = c; try { return work(c); } finally { s.Current = null; } });
        }
        catch (PostgresException e) when (e.SqlState == "42P18")
        {
            return Guarded(() => { using var c = Command(sql, scope, true); s.Current = c; try { return work(c); } finally { s.Current = null; } });
        }
    }

    object? Scalar(PgStatement p, Scope scope)
    {
        InvalidateCatalog(p.Sql);
        return WithCommand(p.Sql, scope, c =>
        {
            using var rd = c.ExecuteReader();
            object? v = null;
            if (rd.FieldCount > 0 && rd.Read()) v = rd.IsDBNull(0) ? null : rd.GetValue(0);
            return v;
        });
    }

    sealed class ResultSet
    {
        public List<ResultColumn> Columns = new();
        public List<object?[]> Rows = new();
        public List<(string Name, string PgType, Type Clr)> Fields = new();
    }

    void RunPg(PgStatement p, Scope scope, byte doneToken)
    {
        InvalidateCatalog(p.Sql);
        var (sets, affected) = WithCommand(p.Sql, scope, c =>
        {
            var list = new List<ResultSet>();
            using var rd = c.ExecuteReader();
            do
            {
                if (rd.FieldCount == 0) continue;
                var set = new ResultSet();
                while (rd.Read())
                {
                    var row = new object?[rd.FieldCount];
                    for (int i = 0; i < row.Length; i++) row[i] = rd.IsDBNull(i) ? null : rd.GetValue(i);
                    set.Rows.Add(row);
                }
                for (int i = 0; i < rd.FieldCount; i++) set.Fields.Add((rd.GetName(i), rd.GetDataTypeName(i), rd.GetFieldType(i)));
                list.Add(set);
            } while (rd.NextResult());
            return (list, rd.RecordsAffected);
        });
        foreach (var set in sets)
        {
            set.Columns = Columns(set.Fields, p, set.Rows); // after the reader: may read the catalog
            r.ColMetadata(set.Columns);
            foreach (var row in set.Rows) r.Row(set.Columns, row);
            r.Done(doneToken, TdsResponse.DoneMore | TdsResponse.DoneCount, TdsResponse.CmdSelect, set.Rows.Count);
        }
        if (sets.Count > 0) return;
        string verb = FirstKeyword(p.Sql);
        ushort cmd = verb switch { "INSERT" => TdsResponse.CmdInsert, "DELETE" => TdsResponse.CmdDelete, "UPDATE" => TdsResponse.CmdUpdate, _ => (ushort)0 };
        bool counted = affected >= 0 && (cmd != 0 || verb is "CREATE" && p.Sql.Contains(" AS ", StringComparison.OrdinalIgnoreCase) || verb is "SELECT" or "WITH");
        if (counted) r.Done(doneToken, TdsResponse.DoneMore | TdsResponse.DoneCount, cmd == 0 ? TdsResponse.CmdInsert : cmd, affected);
        else r.Done(doneToken, TdsResponse.DoneMore, 0, 0);
    }

    static string FirstKeyword(string sql)
    {
        var m = Regex.Match(sql, @"^\s*(?:--[^\n]*\n\s*|/\*.*?\*/\s*)*(\w+)", RegexOptions.Singleline);
        return m.Success ? m.Groups[1].Value.ToUpperInvariant() : "";
    }

    List<ResultColumn> Columns(List<(string Name, string PgType, Type Clr)> fields, PgStatement p, List<object?[]> rows)
    {
        var cols = new List<ResultColumn>();
        for (int i = 0; i < fields.Count; i++)
        {
            string pgName = fields[i].Name;
            string name = p.ColumnNames.TryGetValue(pgName, out var n) ? n : OriginalName(pgName) ?? (pgName == "?column?" ? "" : pgName);
            string? sqlType = p.ColumnTypes.TryGetValue(pgName, out var t1) ? t1 : p.ColumnTypes.TryGetValue(name, out var t2) ? t2 : null;
            var type = (sqlType != null ? FromSqlType(sqlType) : null) ?? FromPgType(fields[i].PgType, fields[i].Clr);
            int col = i;
            if (type.Id == TdsType.DECIMALN && type.Precision == 0)
            {
                int scale = 0, digits = 1;
                foreach (var row in rows)
                    if (row[col] is decimal d)
                    {
                        scale = Math.Max(scale, (decimal.GetBits(d)[3] >> 16) & 0xFF);
                        digits = Math.Max(digits, Math.Truncate(Math.Abs(d)).ToString(CultureInfo.InvariantCulture).Length);
                    }
                type = TdsType.Decimal(Math.Min(38, Math.Max(18, digits + scale)), scale);
            }
            if (type.Id is TdsType.NVARCHAR && type.MaxLen != 0xFFFF && rows.Any(row => row[col] is string str && str.Length > 4000))
                type = TdsType.NVarChar(true);
            if (type.Id is TdsType.BIGVARBINARY && type.MaxLen != 0xFFFF && rows.Any(row => row[col] is byte[] b && b.Length > 8000))
                type = TdsType.VarBinary(true);
            cols.Add(new ResultColumn(name, type));
        }
        return cols;
    }

    /// <summary>The TDS type for a T-SQL type name given by the translator (null when not known).</summary>
    static TdsType? FromSqlType(string sqlType)
    {
        var m = Regex.Match(sqlType.ToLowerInvariant(), @"^\s*(\w+)\s*(?:\(\s*(\w+)\s*(?:,\s*(\d+)\s*)?\))?");
        if (!m.Success) return null;
        int.TryParse(m.Groups[2].Value, out int p); int.TryParse(m.Groups[3].Value, out int sc);
        // Every character type is reported as nvarchar, and date and datetime2 as datetime. SQL
        // Server reports each column with its own declared type.
        return m.Groups[1].Value switch
        {
            "int" => TdsType.Int(4),
            "bigint" => TdsType.Int(8),
            "smallint" => TdsType.Int(2),
            "tinyint" => TdsType.Int(1),
            "bit" => TdsType.Bit(),
            "decimal" or "numeric" => m.Groups[2].Success ? TdsType.Decimal(p, sc) : TdsType.Decimal(18, 0),
            "money" or "smallmoney" => TdsType.Money(),
            "float" => TdsType.Float(8),
            "real" => TdsType.Float(4),
            "datetime" or "smalldatetime" or "datetime2" or "date" => TdsType.DateTime(),
            "char" or "varchar" or "nchar" or "nvarchar" or "text" or "ntext" or "sysname" => TdsType.NVarChar(),
            "varbinary" or "binary" or "image" => TdsType.VarBinary(),
            "uniqueidentifier" => TdsType.Guid(),
            _ => null,
        };
    }

    static TdsType FromPgType(string pgType, Type clr)
    {
        var m = Regex.Match(pgType, @"^numeric\((\d+),(\d+)\)");
        if (m.Success) return TdsType.Decimal(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value));
        if (clr == typeof(int)) return TdsType.Int(4);
        if (clr == typeof(long)) return TdsType.Int(8);
        if (clr == typeof(short)) return TdsType.Int(2);
        if (clr == typeof(decimal)) return new TdsType { Id = TdsType.DECIMALN }; // precision from the values
        if (clr == typeof(bool)) return TdsType.Bit();
        if (clr == typeof(double)) return TdsType.Float(8);
        if (clr == typeof(float)) return TdsType.Float(4);
        if (clr == typeof(DateTime) || clr == typeof(DateTimeOffset) || clr == typeof(DateOnly)) return TdsType.DateTime();
        if (clr == typeof(byte[])) return TdsType.VarBinary();
        if (clr == typeof(Guid)) return TdsType.Guid();
        return TdsType.NVarChar();
    }

    // ---------------------------------------------------------------- original column names

    static Dictionary<string, string>? _catalog;
    static DateTime _catalogLoaded;
    static readonly object CatalogLock = new();

    static void InvalidateCatalog(string sql)
    {
        if (sql.Contains("standin.columns", StringComparison.OrdinalIgnoreCase)) lock (CatalogLock) _catalog = null;
    }

    string? OriginalName(string pgName)
    {
        Dictionary<string, string>? cat;
        lock (CatalogLock) cat = _catalog;
        // a miss reloads (at most once a second): scripts run by another process may have added tables
        if (cat != null && !cat.ContainsKey(pgName) && DateTime.UtcNow - _catalogLoaded > TimeSpan.FromSeconds(1)) cat = null;
        if (cat == null)
        {
            cat = new Dictionary<string, string>();
            // (called only while no reader is open: one command at a time on the connection)
            using (var c = Command("SELECT pg_column, original_name, count(*) FROM standin.columns GROUP BY 1, 2 ORDER BY 3", null))
            using (var rd = c.ExecuteReader())
                while (rd.Read()) cat[rd.GetString(0)] = rd.GetString(1); // the most frequent spelling wins
            lock (CatalogLock) { _catalog = cat; _catalogLoaded = DateTime.UtcNow; }
        }
        return cat.TryGetValue(pgName, out var n) ? n : null;
    }

    // ---------------------------------------------------------------- procedures

    sealed record ProcParameter(string Name, string SqlType, string? DefaultLiteral);

    void CreateProcedure(CreateProcedureStatement c)
    {
        string pgSchema = Translator.PgSchemaOf(s.Database), pgName = Translator.PgName(c.Name);
        using (var chk = Command("SELECT count(*) FROM standin.procedures WHERE pg_schema = @s AND pg_name = @n", null))
        {
            chk.Parameters.AddWithValue("s", pgSchema); chk.Parameters.AddWithValue("n", pgName);
            if (Convert.ToInt64(chk.ExecuteScalar()) > 0)
                throw new SqlError(2714, $"There is already an object named '{c.Name}' in the database.");
        }
        var pars = c.Parameters.Select(p => new ProcParameter(p.Name.TrimStart('@'), p.SqlType, p.DefaultLiteral)).ToList();
        Guarded(() =>
        {
            using var cmd = Command("INSERT INTO standin.procedures VALUES (@ps, @pn, @db, @sc, @n, @pa, @b)", null);
            cmd.Parameters.AddWithValue("ps", pgSchema); cmd.Parameters.AddWithValue("pn", pgName);
            cmd.Parameters.AddWithValue("db", s.Database); cmd.Parameters.AddWithValue("sc", c.Schema);
            cmd.Parameters.AddWithValue("n", c.Name); cmd.Parameters.AddWithValue("pa", JsonSerializer.Serialize(pars));
            cmd.Parameters.AddWithValue("b", c.Body);
            return cmd.ExecuteNonQuery();
        });
    }

    static readonly HashSet<string> SystemProcedures = new(StringComparer.OrdinalIgnoreCase) { "sp_who", "sp_spaceused", "sp_change_users_login" };

    /// <summary>EXEC of a stored procedure: binds the arguments, runs the body statement by statement,
    /// sends RETURNSTATUS and DONEPROC (when <paramref name="nested"/>), and gives the return status.</summary>
    bool RunProcedure(ExecStatement e, Scope callerScope, Scope? rpcScope, out int status, bool nested)
    {
        status = 0;
        if (SystemProcedures.Contains(e.Name))
        {
            var args = e.Arguments.Select(a => a.Variable != null ? "@" + a.Variable : a.Literal).ToList();
            RunCommand(new CommandStatement { Command = e.Name.ToUpperInvariant(), Arguments = args }, callerScope, DoneInProc);
            if (nested) { r.ReturnStatus(0); r.Done(DoneProc, TdsResponse.DoneMore, 0, 0); }
            return true;
        }
        string db = e.Database ?? s.Database;
        string? procDb = null, body = null, parsJson = null;
        using (var c = Command("SELECT database, parameters, body FROM standin.procedures WHERE pg_schema = @s AND pg_name = @n", null))
        {
            c.Parameters.AddWithValue("s", Translator.PgSchemaOf(db));
            c.Parameters.AddWithValue("n", Translator.PgName(e.Name));
            using var rd = c.ExecuteReader();
            if (rd.Read()) { procDb = rd.GetString(0); parsJson = rd.GetString(1); body = rd.GetString(2); }
        }
        if (body == null) throw new SqlError(2812, $"Could not find stored procedure '{e.Name}'.");
        var pars = JsonSerializer.Deserialize<List<ProcParameter>>(parsJson!)!;
        var scope = new Scope();
        int position = 0;
        var given = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var a in e.Arguments)
        {
            ProcParameter? p;
            if (a.ParameterName != null)
            {
                p = pars.FirstOrDefault(x => x.Name.Equals(a.ParameterName.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
                if (p == null) throw new SqlError(8145, $"@{a.ParameterName} is not a parameter for procedure {e.Name}.");
            }
            else
            {
                if (position >= pars.Count) throw new SqlError(8144, $"Procedure or function {e.Name} has too many arguments specified.");
                p = pars[position++];
            }
            object? value = a.Literal;
            if (a.Variable != null)
            {
                if (!callerScope.TryGetValue(a.Variable, out var v)) throw new SqlError(137, $"Must declare the scalar variable \"@{a.Variable}\".");
                value = v.Value;
            }
            var (cv, t) = Coerce(value, p.SqlType);
            scope[p.Name] = new Variable { Value = cv, PgType = t, SqlType = p.SqlType };
            given.Add(p.Name);
        }
        foreach (var p in pars.Where(p => !given.Contains(p.Name)))
        {
            if (p.DefaultLiteral == null)
                throw new SqlError(201, $"Procedure or function '{e.Name}' expects parameter '@{p.Name}', which was not supplied.");
            var (cv, t) = Coerce(ParseLiteral(p.DefaultLiteral), p.SqlType);
            scope[p.Name] = new Variable { Value = cv, PgType = t, SqlType = p.SqlType };
        }
        var statements = Translator.Translate(body, Context(procDb!, pars.Select(p => p.Name)));
        var frame = new Frame();
        string saved = s.Database;
        s.Database = procDb!;
        bool ok;
        try { ok = RunList(statements, scope, DoneInProc, frame); }
        finally { s.Database = saved; }
        status = frame.Status;
        if (ok && nested) { r.ReturnStatus(status); r.Done(DoneProc, TdsResponse.DoneMore, 0, 0); }
        if (!ok) throw new StopBatch(false);
        return ok;
    }

    static object? ParseLiteral(string literal)
    {
        var t = literal.Trim();
        if (t.Equals("NULL", StringComparison.OrdinalIgnoreCase)) return null;
        if (t.StartsWith("N'")) t = t[1..];
        if (t.StartsWith('\'') && t.EndsWith('\'') && t.Length >= 2) return t[1..^1].Replace("''", "'");
        if (long.TryParse(t, NumberStyles.Integer, CultureInfo.InvariantCulture, out var l)) return l;
        if (decimal.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return d;
        return t;
    }

    // ---------------------------------------------------------------- errors

    public static int ErrorNumber(PostgresException e) => e.SqlState switch
    {
        "23505" => 2627,
        "23502" => 515,
        "23503" => 547,
        "42P01" => 208,
        "42703" => 207,
        "42P07" => 2714,
        "3F000" => 911,
        "22001" => 8152,
        "22003" => 8115,
        "22P02" or "22007" or "22008" => 245,
        "22012" => 8134,
        "42601" => 102,
        "57014" => 3617,
        "40P01" => 1205,
        _ => 50000,
    };

    /// <summary>
    /// Every unique violation is reported as a PRIMARY KEY constraint with number 2627, using
    /// PostgreSQL's schema and table names. SQL Server gives 2601 for a unique index and says
    /// UNIQUE KEY for a unique constraint. Its invalid object and column messages also quote the
    /// name, where here PostgreSQL's text is appended instead.
    /// </summary>
    static string ErrorMessage(PostgresException e) => e.SqlState switch
    {
        "23505" => $"Violation of PRIMARY KEY constraint '{e.ConstraintName}'. Cannot insert duplicate key in object '{OriginalTable(e)}'.",
        "23502" => $"Cannot insert the value NULL into column '{e.ColumnName}', table '{OriginalTable(e)}'; column does not allow nulls. INSERT fails.",
        "42P01" => $"Invalid object name. ({e.MessageText})",
        "42703" => $"Invalid column name. ({e.MessageText})",
        "22001" => "String or binary data would be truncated.",
        "22012" => "Divide by zero error encountered.",
        _ => e.MessageText,
    };

    static string OriginalTable(PostgresException e) => $"{e.SchemaName}.{e.TableName}";
}
