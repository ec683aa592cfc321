// SQL Server stand-in: translates the T-SQL that the project and LINQ to SQL send (a batch) into
// PostgreSQL statements for the engine. Stands in for SQL Server's own query processor.
// Parsing is done with Microsoft.SqlServer.TransactSql.ScriptDom; the PostgreSQL text is written from the AST.
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Sd = Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn.Translation;

public sealed partial class TSqlTranslator : ITSqlTranslator
{
    /// <summary>Catalog of the original column names (created by the engine at start-up).</summary>
    internal const string Catalog = "standin.columns";

    // A batch that is only a (bracketed, possibly qualified) procedure name: implicit EXEC.
    static readonly Regex BareName = new(@"^\s*((?:\[[^\]]+\]|[^\s\[\].;'()]+)(?:\.(?:\[[^\]]*\]|[^\s\[\].;'()]*)){0,2})\s*;?\s*$");

    // Building a parser is costly (the import sends one INSERT per record); one per thread is kept.
    [ThreadStatic] static TSql160Parser? parserOfThread;
    internal static TSql160Parser Parser => parserOfThread ??= new TSql160Parser(true);

    public string PgSchemaOf(string database) => PgName(database);

    /// <summary>
    /// Identifiers are folded with NFKC and lower-cased, so names that differ only in case become
    /// one PostgreSQL name; SQL Server keeps an identifier's case and compares names by collation,
    /// which may be case-sensitive.
    /// </summary>
    public string PgName(string identifier) => identifier.Normalize(NormalizationForm.FormKC).ToLowerInvariant();

    public List<Statement> Translate(string batch, TranslationContext context)
    {
        var parser = Parser;
        var fragment = parser.Parse(new StringReader(batch), out var errors);
        if (errors.Count > 0)
        {
            var bare = BareName.Match(batch);
            if (bare.Success && !IsKeyword(bare.Groups[1].Value))
            {
                fragment = parser.Parse(new StringReader("EXEC " + batch.Trim()), out errors);
            }
            if (errors.Count > 0)
            {
                throw new TSqlException(102, $"Incorrect syntax near '{Near(batch, errors[0])}'.");
            }
        }
        var w = new Writer(this, context, batch);
        var result = new List<Statement>();
        foreach (var b in ((TSqlScript)fragment).Batches)
        {
            foreach (var s in b.Statements)
            {
                w.Statement(s, result);
            }
        }
        return result;
    }

    static bool IsKeyword(string word) =>
        !word.StartsWith('[') && Regex.IsMatch(word, @"^(?i:BEGIN|END|COMMIT|ROLLBACK|RETURN|SELECT|GO|CHECKPOINT|BREAK|CONTINUE|SAVE|TRAN|TRANSACTION|WORK)$");

    static string Near(string batch, ParseError e)
    {
        var lines = batch.Split('\n');
        if (e.Line >= 1 && e.Line <= lines.Length)
        {
            var line = lines[e.Line - 1];
            var col = Math.Max(0, Math.Min(line.Length, e.Column - 1));
            var m = Regex.Match(line[col..], @"^\s*(\S+)");
            if (m.Success) return m.Groups[1].Value.TrimEnd('\r');
        }
        return e.Message;
    }

    internal static TSqlException Unsupported(TSqlFragment f, string? what = null) =>
        new(102, $"The SQL Server stand-in does not support {what ?? f.GetType().Name} (near '{Text(f)}').");

    internal static string Text(TSqlFragment f)
    {
        if (f.ScriptTokenStream == null || f.FirstTokenIndex < 0) return f.GetType().Name;
        var sb = new StringBuilder();
        for (int i = f.FirstTokenIndex; i <= f.LastTokenIndex && sb.Length < 60; i++) sb.Append(f.ScriptTokenStream[i].Text);
        return sb.ToString();
    }

    /// <summary>Writes the PostgreSQL text for one batch; keeps the batch's current database (USE changes it).</summary>
    sealed partial class Writer(TSqlTranslator t, TranslationContext context, string batch)
    {
        string database = context.Database;

        string Q(string identifier) => "\"" + t.PgName(identifier).Replace("\"", "\"\"") + "\"";
        static string QRaw(string pgName) => "\"" + pgName.Replace("\"", "\"\"") + "\"";
        static string L(string s) => "'" + s.Replace("'", "''") + "'";
        string Schema(string? db) => t.PgSchemaOf(db ?? database);

        static bool IsTemp(SchemaObjectName n) => n.BaseIdentifier.Value.StartsWith('#');

        /// <summary>(pg schema or null for a temp table, pg table name) of a table name.</summary>
        (string? Schema, string Table) Resolve(SchemaObjectName n)
        {
            // Any four-part name fails here with error 7202, while SQL Server resolves the server
            // part through a linked server defined in sys.servers.
            if (n.ServerIdentifier != null) throw new TSqlException(7202, $"Could not find server '{n.ServerIdentifier.Value}' in sys.servers.");
            var schema = n.SchemaIdentifier?.Value;
            if (schema != null && (schema.Equals("sys", StringComparison.OrdinalIgnoreCase) || schema.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase)))
            {
                // Names in sys and INFORMATION_SCHEMA always give error 208 in this stub, while
                // SQL Server serves its catalog views there.
                throw new TSqlException(208, $"Invalid object name '{schema}.{n.BaseIdentifier.Value}'.");
            }
            if (IsTemp(n)) return (null, t.PgName(n.BaseIdentifier.Value));
            return (Schema(n.DatabaseIdentifier?.Value), t.PgName(n.BaseIdentifier.Value));
        }

        string Table(SchemaObjectName n)
        {
            var (s, tb) = Resolve(n);
            return s == null ? QRaw(tb) : QRaw(s) + "." + QRaw(tb);
        }

        static PgStatement Pg(string sql, bool rows = false, Dictionary<string, string>? names = null) =>
            new() { Sql = sql, ReturnsRows = rows, ColumnNames = names ?? new() };

        public void Statement(TSqlStatement s, List<Statement> output)
        {
            switch (s)
            {
                case SelectStatement sel: Select(sel, output); break;
                case InsertStatement ins: output.Add(Pg(Insert(ins.InsertSpecification))); break;
                case UpdateStatement upd: output.Add(Pg(Update(upd.UpdateSpecification))); break;
                case DeleteStatement del: output.Add(Pg(Delete(del.DeleteSpecification))); break;
                case TruncateTableStatement tr:
                    if (tr.PartitionRanges.Count > 0) throw Unsupported(tr);
                    output.Add(Pg("TRUNCATE TABLE " + Table(tr.TableName)));
                    break;
                case CreateTableStatement ct: CreateTable(ct, output); break;
                case DropTableStatement dt:
                    foreach (var o in dt.Objects)
                    {
                        output.Add(Pg("DROP TABLE " + (dt.IsIfExists ? "IF EXISTS " : "") + Table(o)));
                        var (sc, tb) = Resolve(o);
                        if (sc != null) output.Add(Pg($"DELETE FROM {Catalog} WHERE pg_schema = {L(sc)} AND pg_table = {L(tb)}"));
                    }
                    break;
                case CreateSchemaStatement cs:
                    if (cs.StatementList != null && cs.StatementList.Statements.Count > 0) throw Unsupported(cs);
                    // The name written in CREATE SCHEMA is ignored: this creates the current
                    // database's PostgreSQL schema and does nothing if it already exists, while
                    // SQL Server creates the named schema and fails when it already exists.
                    output.Add(Pg("CREATE SCHEMA IF NOT EXISTS " + QRaw(Schema(null))));
                    break;
                case CreateSynonymStatement syn: CreateSynonym(syn, output); break;
                case Sd.CreateDatabaseStatement cd: output.Add(new CreateDatabaseStatement { Name = cd.DatabaseName.Value }); break;
                case Sd.CreateProcedureStatement cp: output.Add(CreateProcedure(cp)); break;
                case Sd.UseStatement use:
                    database = use.DatabaseName.Value;
                    output.Add(new UseStatement { Database = use.DatabaseName.Value });
                    break;
                case ExecuteStatement ex: output.Add(Execute(ex)); break;
                case DeclareVariableStatement dv:
                    foreach (var d in dv.Declarations)
                    {
                        output.Add(new SetVariableStatement
                        {
                            Variable = d.VariableName.Value.TrimStart('@'),
                            SqlType = SqlTypeName(d.DataType),
                            Value = d.Value == null ? null : Pg("SELECT " + Cast(Expr(d.Value), d.DataType), true),
                        });
                    }
                    break;
                case Sd.SetVariableStatement sv:
                    if (sv.AssignmentKind != AssignmentKind.Equals || sv.Expression == null) throw Unsupported(sv);
                    output.Add(new SetVariableStatement { Variable = sv.Variable.Name.TrimStart('@'), SqlType = "", Value = Pg("SELECT " + Expr(sv.Expression), true) });
                    break;
                case PredicateSetStatement:
                case SetTransactionIsolationLevelStatement:
                    // SET TRANSACTION ISOLATION LEVEL is dropped as well, though in SQL Server it
                    // changes the isolation of the session's later transactions.
                    break; // SET NOCOUNT / ANSI_NULLS / QUOTED_IDENTIFIER …: nothing to do on PostgreSQL
                case Sd.IfStatement ifs:
                    var result = new IfStatement { Condition = Pg("SELECT COALESCE((" + Bool(ifs.Predicate) + "), false)", true) };
                    Statement(ifs.ThenStatement, result.Then);
                    if (ifs.ElseStatement != null) Statement(ifs.ElseStatement, result.Else);
                    output.Add(result);
                    break;
                case BeginEndBlockStatement be:
                    foreach (var inner in be.StatementList.Statements) Statement(inner, output);
                    break;
                case Sd.ReturnStatement ret:
                    output.Add(new ReturnStatement { Value = ret.Expression == null ? null : Pg("SELECT " + Expr(ret.Expression), true) });
                    break;
                case KillStatement kill:
                    output.Add(new CommandStatement { Command = "KILL", Arguments = { Argument(kill.Parameter) } });
                    break;
                case BackupDatabaseStatement bk:
                    if (bk.Devices.Count != 1 || bk.Devices[0].DeviceType != DeviceType.Disk || bk.Files.Count > 0) throw Unsupported(bk);
                    foreach (var o in bk.Options) if (o.OptionKind != BackupOptionKind.Init) throw Unsupported(o);
                    output.Add(new CommandStatement { Command = "BACKUP", Arguments = { Argument(bk.DatabaseName), Argument(bk.Devices[0].PhysicalDevice ?? (TSqlFragment)bk.Devices[0].LogicalDevice) } });
                    break;
                case RestoreStatement rs:
                    if (rs.Kind != RestoreStatementKind.Database || rs.Devices.Count != 1 || rs.Devices[0].DeviceType != DeviceType.Disk || rs.Files.Count > 0) throw Unsupported(rs);
                    foreach (var o in rs.Options) if (o.OptionKind != RestoreOptionKind.Replace) throw Unsupported(o);
                    output.Add(new CommandStatement { Command = "RESTORE", Arguments = { Argument(rs.DatabaseName), Argument(rs.Devices[0].PhysicalDevice ?? (TSqlFragment)rs.Devices[0].LogicalDevice) } });
                    break;
                case AlterUserStatement au:
                    var schemaOption = au.UserOptions.OfType<IdentifierPrincipalOption>().FirstOrDefault(o => o.OptionKind == PrincipalOptionKind.DefaultSchema);
                    if (schemaOption == null || au.UserOptions.Count != 1) throw Unsupported(au);
                    output.Add(new CommandStatement { Command = "ALTER_USER_DEFAULT_SCHEMA", Arguments = { au.Name.Value, schemaOption.Identifier.Value } });
                    break;
                case DbccStatement dbcc:
                    var command = dbcc.Command switch
                    {
                        DbccCommand.ShrinkDatabase => "DBCC_SHRINKDATABASE",
                        DbccCommand.UpdateUsage => "DBCC_UPDATEUSAGE",
                        _ => throw Unsupported(dbcc),
                    };
                    var cmd = new CommandStatement { Command = command };
                    foreach (var lit in dbcc.Literals) cmd.Arguments.Add(Argument(lit.Value));
                    output.Add(cmd);
                    break;
                default:
                    throw Unsupported(s);
            }
        }

        /// <summary>A literal value, "@name" for a variable, or the text of an identifier (for commands).</summary>
        object? Argument(TSqlFragment f) => f switch
        {
            VariableReference v => v.Name,
            IdentifierOrValueExpression iv => iv.Identifier != null ? iv.Identifier.Value : Argument(iv.ValueExpression),
            ColumnReferenceExpression c when c.MultiPartIdentifier?.Count == 1 => c.MultiPartIdentifier.Identifiers[0].Value,
            IdentifierLiteral il => il.Value,
            Identifier id => id.Value,
            _ => LiteralValue(f),
        };

        static object? LiteralValue(TSqlFragment f) => f switch
        {
            StringLiteral s => s.Value,
            IntegerLiteral i => long.Parse(i.Value),
            NumericLiteral n => decimal.Parse(n.Value, System.Globalization.CultureInfo.InvariantCulture),
            MoneyLiteral m => decimal.Parse(m.Value, System.Globalization.CultureInfo.InvariantCulture),
            NullLiteral => null,
            UnaryExpression { UnaryExpressionType: UnaryExpressionType.Negative } u => LiteralValue(u.Expression) switch
            {
                long l => -l,
                decimal d => -d,
                _ => throw Unsupported(f, "this argument"),
            },
            ParenthesisExpression p => LiteralValue(p.Expression),
            _ => throw Unsupported(f, "this argument"),
        };

        Statement Execute(ExecuteStatement ex)
        {
            var spec = ex.ExecuteSpecification;
            if (spec.LinkedServer != null || spec.ExecuteContext != null || spec.ExecutableEntity is not ExecutableProcedureReference pr
                || pr.ProcedureReference?.ProcedureReference == null || pr.AdHocDataSource != null)
            {
                throw Unsupported(ex);
            }
            var name = pr.ProcedureReference.ProcedureReference.Name;
            var command = name.BaseIdentifier.Value.ToUpperInvariant() switch
            {
                "SP_WHO" => "SP_WHO",
                "SP_SPACEUSED" => "SP_SPACEUSED",
                "SP_CHANGE_USERS_LOGIN" => "SP_CHANGE_USERS_LOGIN",
                _ => null,
            };
            if (command != null)
            {
                var cmd = new CommandStatement { Command = command };
                foreach (var p in pr.Parameters)
                {
                    if (p.Variable != null || p.IsOutput) throw Unsupported(p);
                    cmd.Arguments.Add(Argument(p.ParameterValue));
                }
                return cmd;
            }
            if (name.ServerIdentifier != null) throw Unsupported(ex);
            var result = new ExecStatement
            {
                ReturnVariable = spec.Variable?.Name.TrimStart('@'),
                Database = name.DatabaseIdentifier?.Value,
                Schema = name.SchemaIdentifier?.Value,
                Name = name.BaseIdentifier.Value,
            };
            foreach (var p in pr.Parameters)
            {
                // OUTPUT arguments are rejected here, while SQL Server passes values back to the
                // caller through them.
                if (p.IsOutput) throw Unsupported(p, "OUTPUT parameters");
                var arg = p.ParameterValue is VariableReference v
                    ? new ExecArgument { ParameterName = p.Variable?.Name.TrimStart('@'), Variable = v.Name.TrimStart('@') }
                    : new ExecArgument { ParameterName = p.Variable?.Name.TrimStart('@'), Literal = p.ParameterValue is ColumnReferenceExpression or IdentifierLiteral ? Argument(p.ParameterValue) : LiteralValue(p.ParameterValue) };
                result.Arguments.Add(arg);
            }
            return result;
        }

        Statement CreateProcedure(Sd.CreateProcedureStatement cp)
        {
            var name = cp.ProcedureReference.Name;
            if (name.DatabaseIdentifier != null || name.ServerIdentifier != null || cp.Options.Count > 0 || cp.MethodSpecifier != null) throw Unsupported(cp);
            var result = new CreateProcedureStatement
            {
                Schema = name.SchemaIdentifier?.Value ?? context.DefaultSchema,
                Name = name.BaseIdentifier.Value,
                Body = cp.StatementList == null ? "" : batch.Substring(cp.StatementList.StartOffset, cp.StatementList.FragmentLength),
            };
            foreach (var p in cp.Parameters)
            {
                if (p.Modifier != ParameterModifier.None) throw Unsupported(p, "OUTPUT parameters");
                result.Parameters.Add((p.VariableName.Value.TrimStart('@'), SqlTypeName(p.DataType), p.Value == null ? null : Text(p.Value)));
            }
            return result;
        }

        void CreateTable(CreateTableStatement ct, List<Statement> output)
        {
            var def = ct.Definition;
            if (def == null || ct.SelectStatement != null || def.Indexes.Count > 0) throw Unsupported(ct);
            var (schema, table) = Resolve(ct.SchemaObjectName);
            var parts = new List<string>();
            var catalog = new List<string>();
            int ordinal = 0;
            foreach (var c in def.ColumnDefinitions)
            {
                // Computed and IDENTITY columns are rejected, though SQL Server accepts both.
                if (c.ComputedColumnExpression != null || c.IdentityOptions != null) throw Unsupported(c);
                var sb = new StringBuilder(Q(c.ColumnIdentifier.Value) + " " + PgType(c.DataType));
                if (c.DefaultConstraint != null) sb.Append(" DEFAULT " + Expr(c.DefaultConstraint.Expression));
                foreach (var k in c.Constraints)
                {
                    switch (k)
                    {
                        case NullableConstraintDefinition n: sb.Append(n.Nullable ? " NULL" : " NOT NULL"); break;
                        case UniqueConstraintDefinition u: sb.Append(u.IsPrimaryKey ? " PRIMARY KEY" : " UNIQUE"); break;
                        case DefaultConstraintDefinition d: sb.Append(" DEFAULT " + Expr(d.Expression)); break;
                        default: throw Unsupported(k);
                    }
                }
                parts.Add(sb.ToString());
                catalog.Add($"({L(schema ?? "")}, {L(table)}, {L(t.PgName(c.ColumnIdentifier.Value))}, {L(c.ColumnIdentifier.Value)}, {L(SqlTypeName(c.DataType))}, {++ordinal})");
            }
            foreach (var k in def.TableConstraints)
            {
                if (k is not UniqueConstraintDefinition u) throw Unsupported(k);
                parts.Add((u.IsPrimaryKey ? "PRIMARY KEY (" : "UNIQUE (") + string.Join(", ", u.Columns.Select(col => Q(col.Column.MultiPartIdentifier.Identifiers.Last().Value))) + ")");
            }
            output.Add(Pg((schema == null ? "CREATE TEMP TABLE " : "CREATE TABLE ") + Table(ct.SchemaObjectName) + " (" + string.Join(", ", parts) + ")"));
            if (schema != null)
            {
                output.Add(Pg($"DELETE FROM {Catalog} WHERE pg_schema = {L(schema)} AND pg_table = {L(table)}"));
                output.Add(Pg($"INSERT INTO {Catalog} (pg_schema, pg_table, pg_column, original_name, sql_type, ordinal) VALUES " + string.Join(", ", catalog)));
            }
        }

        /// <summary>CREATE SYNONYM s FOR db.owner.t → an (updatable) view, plus the target's catalog rows.</summary>
        void CreateSynonym(CreateSynonymStatement syn, List<Statement> output)
        {
            var (schema, name) = Resolve(syn.Name);
            var (targetSchema, target) = Resolve(syn.ForName);
            if (schema == null || targetSchema == null) throw Unsupported(syn);
            // The synonym becomes a PostgreSQL view, which needs the target to exist and fixes its
            // column list when it is created. A SQL Server synonym is bound late, may name an
            // object that does not exist yet, and follows later changes to the target's columns.
            output.Add(Pg($"CREATE OR REPLACE VIEW {QRaw(schema)}.{QRaw(name)} AS SELECT * FROM {QRaw(targetSchema)}.{QRaw(target)}"));
            output.Add(CopyCatalog(schema, name, targetSchema, target));
        }

        static PgStatement CopyCatalog(string schema, string table, string fromSchema, string fromTable) => Pg(
            $"DELETE FROM {Catalog} WHERE pg_schema = {L(schema)} AND pg_table = {L(table)};\n" +
            $"INSERT INTO {Catalog} (pg_schema, pg_table, pg_column, original_name, sql_type, ordinal) " +
            $"SELECT {L(schema)}, {L(table)}, pg_column, original_name, sql_type, ordinal FROM {Catalog} WHERE pg_schema = {L(fromSchema)} AND pg_table = {L(fromTable)}");

        static string SqlTypeName(DataTypeReference dt)
        {
            if (dt is not SqlDataTypeReference s) return Text(dt).ToLowerInvariant();
            var name = s.SqlDataTypeOption.ToString().ToLowerInvariant();
            if (s.Parameters.Count == 0)
            {
                return s.SqlDataTypeOption switch
                {
                    SqlDataTypeOption.Decimal or SqlDataTypeOption.Numeric => name + "(18,0)",
                    SqlDataTypeOption.Char or SqlDataTypeOption.NChar or SqlDataTypeOption.VarChar or SqlDataTypeOption.NVarChar => name + "(1)",
                    _ => name,
                };
            }
            return name + "(" + string.Join(",", s.Parameters.Select(p => p is MaxLiteral ? "max" : p.Value)) + ")";
        }

        static string PgType(DataTypeReference dt)
        {
            if (dt is not SqlDataTypeReference s) throw Unsupported(dt, "this data type");
            string P(int i) => s.Parameters[i] is MaxLiteral ? "" : s.Parameters[i].Value;
            string Len(string type) => s.Parameters.Count == 0 ? type + "(1)" : s.Parameters[0] is MaxLiteral ? "text" : $"{type}({P(0)})";
            // tinyint maps to smallint, which accepts negatives and values over 255 that SQL
            // Server's 0 to 255 tinyint rejects. datetime and smalldatetime both map to
            // timestamp(3), which keeps whole milliseconds. SQL Server rounds datetime to steps of
            // about 3.33 ms and smalldatetime to the minute.
            return s.SqlDataTypeOption switch
            {
                SqlDataTypeOption.Char or SqlDataTypeOption.NChar => Len("char"),
                SqlDataTypeOption.VarChar or SqlDataTypeOption.NVarChar => Len("varchar"),
                SqlDataTypeOption.Decimal or SqlDataTypeOption.Numeric => s.Parameters.Count switch
                {
                    0 => "numeric(18,0)",
                    1 => $"numeric({P(0)},0)",
                    _ => $"numeric({P(0)},{P(1)})",
                },
                SqlDataTypeOption.Int => "integer",
                SqlDataTypeOption.SmallInt or SqlDataTypeOption.TinyInt => "smallint",
                SqlDataTypeOption.BigInt => "bigint",
                SqlDataTypeOption.DateTime or SqlDataTypeOption.SmallDateTime => "timestamp(3)",
                SqlDataTypeOption.Date => "date",
                SqlDataTypeOption.Bit => "boolean",
                SqlDataTypeOption.Text or SqlDataTypeOption.NText => "text",
                SqlDataTypeOption.Money => "numeric(19,4)",
                SqlDataTypeOption.SmallMoney => "numeric(10,4)",
                SqlDataTypeOption.Float => "double precision",
                SqlDataTypeOption.Real => "real",
                _ => throw Unsupported(dt, "this data type"),
            };
        }

        /// <summary>Casts a value to the declared type of a variable (DECLARE @v type = value).</summary>
        static string Cast(string value, DataTypeReference dt) => $"CAST(({value}) AS {PgType(dt)})";
    }
}
