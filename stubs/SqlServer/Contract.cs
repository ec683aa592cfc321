// SQL Server stand-in: the contract between the TDS front end (Tds/, Server/) and the
// T-SQL to PostgreSQL translator (Translation/). Stands in for Microsoft SQL Server.
namespace SqlServerStandIn;

/// <summary>What the translator needs to know about the session it translates for.</summary>
public sealed class TranslationContext
{
    /// <summary>The session's current SQL Server database (e.g. "MSTDB"); USE changes it.</summary>
    public string Database { get; set; } = "master";
    /// <summary>Default schema for unqualified names (the login's default schema).</summary>
    public string DefaultSchema { get; set; } = "NEBLT";
    /// <summary>Names of the parameters of the current RPC / procedure call (without '@'), as written.</summary>
    public IReadOnlyCollection<string> ParameterNames { get; set; } = Array.Empty<string>();
}

/// <summary>One T-SQL statement of a batch, turned into something the engine can run.</summary>
public abstract class Statement { }

/// <summary>Runs on PostgreSQL as is. Parameters are written as Npgsql named parameters @name
/// (the same names as the T-SQL parameters and variables). May or may not return rows.</summary>
public sealed class PgStatement : Statement
{
    public required string Sql { get; init; }
    /// <summary>Result column name PostgreSQL reports → name as SQL Server would report it.</summary>
    public Dictionary<string, string> ColumnNames { get; init; } = new();
    /// <summary>Result column name → SQL Server type name ("bit", "char(6)", "decimal(12,0)", "datetime", …)
    /// where the translator knows it; the engine falls back on the PostgreSQL type.</summary>
    public Dictionary<string, string> ColumnTypes { get; init; } = new();
    /// <summary>True for a SELECT that returns a result set (even an empty one).</summary>
    public bool ReturnsRows { get; init; }
}

public sealed class UseStatement : Statement { public required string Database { get; init; } }

/// <summary>EXEC [@ret =] [db.][schema.]name args — also a batch that is only a (bracketed) name.</summary>
public sealed class ExecStatement : Statement
{
    public string? ReturnVariable { get; init; }     // without '@'
    public string? Database { get; init; }
    public string? Schema { get; init; }
    public required string Name { get; init; }       // as written, without brackets
    public List<ExecArgument> Arguments { get; init; } = new();
}

public sealed class ExecArgument
{
    public string? ParameterName { get; init; }       // "@x = …" form, without '@'
    public string? Variable { get; init; }            // value is a variable/parameter, without '@'
    public object? Literal { get; init; }             // otherwise a literal value (string, long, decimal, null)
}

/// <summary>Server commands that are not plain SQL: "SP_WHO", "KILL", "BACKUP", "RESTORE", "SP_SPACEUSED",
/// "SP_CHANGE_USERS_LOGIN", "ALTER_USER_DEFAULT_SCHEMA", "DBCC_SHRINKDATABASE", "DBCC_UPDATEUSAGE".
/// Arguments: literal strings/numbers, or "@name" for a parameter/variable reference.</summary>
public sealed class CommandStatement : Statement
{
    public required string Command { get; init; }
    public List<object?> Arguments { get; init; } = new();
}

public sealed class CreateDatabaseStatement : Statement { public required string Name { get; init; } }

public sealed class CreateProcedureStatement : Statement
{
    public required string Schema { get; init; }
    public required string Name { get; init; }
    public List<(string Name, string SqlType, string? DefaultLiteral)> Parameters { get; init; } = new();
    /// <summary>The T-SQL body (between AS and the end), run statement by statement at EXEC time.</summary>
    public required string Body { get; init; }
}

/// <summary>IF &lt;condition&gt; … ELSE …: Condition is a PostgreSQL SELECT returning one boolean.</summary>
public sealed class IfStatement : Statement
{
    public required PgStatement Condition { get; init; }
    public List<Statement> Then { get; init; } = new();
    public List<Statement> Else { get; init; } = new();
}

/// <summary>DECLARE @v type [= expr] / SET @v = expr / SELECT @v = expr: Value is a PostgreSQL SELECT returning one value.</summary>
public sealed class SetVariableStatement : Statement
{
    public required string Variable { get; init; }  // without '@'
    public required string SqlType { get; init; }   // declared T-SQL type (from DECLARE), or "" when unknown
    public PgStatement? Value { get; init; }
}

/// <summary>RETURN [expr] inside a procedure.</summary>
public sealed class ReturnStatement : Statement { public PgStatement? Value { get; init; } }

/// <summary>Raised by the translator for anything outside what the stand-in serves; the engine sends it
/// to the client as a SQL Server error (number 102 for syntax, 208 for unknown objects, 2812 unknown proc …).</summary>
public sealed class TSqlException(int number, string message) : Exception(message)
{
    public int Number { get; } = number;
}

/// <summary>Implemented in Translation/. Splits a batch into statements and translates each.</summary>
public interface ITSqlTranslator
{
    List<Statement> Translate(string batch, TranslationContext context);
    /// <summary>The PostgreSQL schema that holds SQL Server database <paramref name="database"/>'s
    /// schema <paramref name="schema"/> (one PostgreSQL schema per SQL Server database; objects of
    /// its schemas other than NEBLT/dbo are not served).</summary>
    string PgSchemaOf(string database);
    /// <summary>The PostgreSQL name of a T-SQL identifier (width- and case-folded, see Identifiers).</summary>
    string PgName(string identifier);
}
