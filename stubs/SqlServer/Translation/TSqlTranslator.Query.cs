// SQL Server stand-in: the query and expression half of the T-SQL → PostgreSQL translator
// (SELECT / INSERT / UPDATE / DELETE, table references, expressions and predicates).
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn.Translation;

public sealed partial class TSqlTranslator
{
    sealed partial class Writer
    {
        void Select(SelectStatement sel, List<Statement> output)
        {
            // A COMPUTE clause, an OPTION clause with query hints, or an ON clause is rejected by
            // this stub as unsupported. SQL Server accepts query hints in an OPTION clause.
            if (sel.ComputeClauses.Count > 0 || sel.OptimizerHints.Count > 0 || sel.On != null) throw Unsupported(sel);
            var with = With(sel.WithCtesAndXmlNamespaces);
            if (sel.QueryExpression is QuerySpecification qs && qs.SelectElements.Count > 0 && qs.SelectElements.All(e => e is SelectSetVariable))
            {
                if (sel.Into != null || qs.TopRowFilter != null) throw Unsupported(sel);
                foreach (SelectSetVariable v in qs.SelectElements)
                {
                    if (v.AssignmentKind != AssignmentKind.Equals) throw Unsupported(v);
                    var sb = new StringBuilder(with + "SELECT " + Expr(v.Expression));
                    Rest(qs, sb);
                    output.Add(new SetVariableStatement { Variable = v.Variable.Name.TrimStart('@'), SqlType = "", Value = Pg(sb.ToString(), true) });
                }
                return;
            }
            if (sel.Into != null)
            {
                var target = Table(sel.Into);
                var (schema, table) = Resolve(sel.Into);
                output.Add(Pg((schema == null ? "CREATE TEMP TABLE " : "CREATE TABLE ") + target + " AS " + with + Query(sel.QueryExpression, null)));
                if (schema != null)
                {
                    if (sel.QueryExpression is QuerySpecification { SelectElements: [SelectStarExpression { Qualifier: null }], FromClause.TableReferences: [NamedTableReference src] }
                        && Resolve(src.SchemaObject) is ({ } srcSchema, var srcTable))
                    {
                        output.Add(CopyCatalog(schema, table, srcSchema, srcTable));
                    }
                    else
                    {
                        output.Add(Pg($"DELETE FROM {Catalog} WHERE pg_schema = {L(schema)} AND pg_table = {L(table)}"));
                    }
                }
                return;
            }
            var names = new Dictionary<string, string>();
            output.Add(Pg(with + Query(sel.QueryExpression, names), true, names));
        }

        string With(WithCtesAndXmlNamespaces? w)
        {
            if (w == null) return "";
            if (w.XmlNamespaces != null || w.ChangeTrackingContext != null) throw Unsupported(w);
            return "WITH " + string.Join(", ", w.CommonTableExpressions.Select(c =>
                Q(c.ExpressionName.Value) + (c.Columns.Count > 0 ? " (" + string.Join(", ", c.Columns.Select(x => Q(x.Value))) + ")" : "")
                + " AS (" + Query(c.QueryExpression, null) + ")")) + " ";
        }

        /// <summary>A query expression; <paramref name="names"/> (outermost query only) collects result column names.</summary>
        string Query(QueryExpression q, Dictionary<string, string>? names)
        {
            var sb = new StringBuilder();
            switch (q)
            {
                case QuerySpecification spec:
                    Spec(spec, sb, names);
                    return sb.ToString();
                case BinaryQueryExpression b:
                    sb.Append(Operand(b.FirstQueryExpression, names));
                    sb.Append(b.BinaryQueryExpressionType switch
                    {
                        BinaryQueryExpressionType.Union => " UNION ",
                        BinaryQueryExpressionType.Except => " EXCEPT ",
                        BinaryQueryExpressionType.Intersect => " INTERSECT ",
                        _ => throw Unsupported(b),
                    });
                    if (b.All) sb.Append("ALL ");
                    sb.Append(Operand(b.SecondQueryExpression, null));
                    OrderAndOffset(b, sb);
                    return sb.ToString();
                case QueryParenthesisExpression p:
                    sb.Append('(').Append(Query(p.QueryExpression, names)).Append(')');
                    OrderAndOffset(p, sb);
                    return sb.ToString();
                default:
                    throw Unsupported(q);
            }
        }

        string Operand(QueryExpression q, Dictionary<string, string>? names) =>
            q is QuerySpecification { OrderByClause: null, OffsetClause: null, TopRowFilter: null } ? Query(q, names) : "(" + Query(q, names) + ")";

        void OrderAndOffset(QueryExpression q, StringBuilder sb)
        {
            // FOR XML and FOR JSON clauses are rejected by this stub. SQL Server supports both on
            // a query expression.
            if (q.ForClause != null) throw Unsupported(q.ForClause);
            if (q.OrderByClause != null) sb.Append(" ORDER BY ").Append(OrderBy(q.OrderByClause));
            if (q.OffsetClause != null)
            {
                sb.Append(" OFFSET ").Append(Expr(q.OffsetClause.OffsetExpression)).Append(" ROWS");
                if (q.OffsetClause.FetchExpression != null) sb.Append(" FETCH NEXT ").Append(Expr(q.OffsetClause.FetchExpression)).Append(" ROWS ONLY");
            }
        }

        string OrderBy(OrderByClause o) => string.Join(", ", o.OrderByElements.Select(e =>
            Expr(e.Expression) + (e.SortOrder == SortOrder.Descending ? " DESC" : "")));

        void Spec(QuerySpecification q, StringBuilder sb, Dictionary<string, string>? names)
        {
            sb.Append("SELECT ");
            if (q.UniqueRowFilter == UniqueRowFilter.Distinct) sb.Append("DISTINCT ");
            sb.Append(string.Join(", ", q.SelectElements.Select(e => SelectElement(e, names))));
            Rest(q, sb);
        }

        /// <summary>FROM … WHERE … GROUP BY … HAVING … ORDER BY … LIMIT of a query specification.</summary>
        void Rest(QuerySpecification q, StringBuilder sb)
        {
            if (q.FromClause != null) sb.Append(" FROM ").Append(From(q.FromClause));
            if (q.WhereClause != null) sb.Append(" WHERE ").Append(Where(q.WhereClause));
            if (q.GroupByClause != null)
            {
                // GROUP BY ALL, WITH ROLLUP and WITH CUBE are rejected here. Any grouping element
                // other than a plain expression also throws, which includes ROLLUP(), CUBE() and
                // GROUPING SETS. SQL Server supports all of these forms.
                if (q.GroupByClause.All || q.GroupByClause.GroupByOption != GroupByOption.None) throw Unsupported(q.GroupByClause);
                sb.Append(" GROUP BY ").Append(string.Join(", ", q.GroupByClause.GroupingSpecifications.Select(g =>
                    g is ExpressionGroupingSpecification eg ? Expr(eg.Expression) : throw Unsupported(g))));
            }
            if (q.HavingClause != null) sb.Append(" HAVING ").Append(Bool(q.HavingClause.SearchCondition));
            OrderAndOffset(q, sb);
            if (q.TopRowFilter != null)
            {
                // TOP with PERCENT or WITH TIES is rejected by this stub. SQL Server supports
                // both.
                if (q.TopRowFilter.Percent || q.TopRowFilter.WithTies || q.OffsetClause != null) throw Unsupported(q.TopRowFilter);
                sb.Append(" LIMIT ").Append(Expr(q.TopRowFilter.Expression));
            }
        }

        string Where(WhereClause w) => w.Cursor != null ? throw Unsupported(w) : Bool(w.SearchCondition);

        string SelectElement(SelectElement e, Dictionary<string, string>? names)
        {
            switch (e)
            {
                case SelectStarExpression star:
                    return star.Qualifier == null ? "*" : Qualifier(star.Qualifier.Identifiers) + ".*";
                case SelectScalarExpression s:
                    var text = Expr(s.Expression);
                    string? name = s.ColumnName?.Value;
                    if (name != null)
                    {
                        text += " AS " + Q(name);
                    }
                    else
                    {
                        var inner = s.Expression;
                        while (inner is ParenthesisExpression p) inner = p.Expression;
                        if (inner is ColumnReferenceExpression { ColumnType: ColumnType.Regular } c) name = c.MultiPartIdentifier.Identifiers.Last().Value;
                    }
                    if (names != null && name != null) names.TryAdd(t.PgName(name), name);
                    return text;
                default:
                    throw Unsupported(e);
            }
        }

        string From(FromClause f) => string.Join(", ", f.TableReferences.Select(TableRef));

        string TableRef(TableReference r)
        {
            switch (r)
            {
                case NamedTableReference n:
                    // A TABLESAMPLE clause or a FOR SYSTEM_TIME clause on a table is rejected
                    // here. SQL Server accepts both on named tables; temporal queries need
                    // system-versioned tables.
                    if (n.TableSampleClause != null || n.TemporalClause != null) throw Unsupported(n);
                    return Table(n.SchemaObject) + (n.Alias != null ? " AS " + Q(n.Alias.Value) : "");
                case QueryDerivedTable d:
                    return "(" + Query(d.QueryExpression, null) + ") AS " + Q(d.Alias.Value)
                        + (d.Columns.Count > 0 ? " (" + string.Join(", ", d.Columns.Select(c => Q(c.Value))) + ")" : "");
                case QualifiedJoin j:
                    // Join hints such as LOOP, HASH, MERGE or REMOTE are rejected by this stub.
                    // SQL Server accepts them in a qualified join.
                    if (j.JoinHint != JoinHint.None) throw Unsupported(j);
                    var kind = j.QualifiedJoinType switch
                    {
                        QualifiedJoinType.Inner => " INNER JOIN ",
                        QualifiedJoinType.LeftOuter => " LEFT JOIN ",
                        QualifiedJoinType.RightOuter => " RIGHT JOIN ",
                        QualifiedJoinType.FullOuter => " FULL JOIN ",
                        _ => throw Unsupported(j),
                    };
                    return TableRef(j.FirstTableReference) + kind + TableRef(j.SecondTableReference) + " ON " + Bool(j.SearchCondition);
                case UnqualifiedJoin u:
                    return u.UnqualifiedJoinType switch
                    {
                        UnqualifiedJoinType.CrossJoin => TableRef(u.FirstTableReference) + " CROSS JOIN " + TableRef(u.SecondTableReference),
                        UnqualifiedJoinType.CrossApply => TableRef(u.FirstTableReference) + " CROSS JOIN LATERAL " + TableRef(u.SecondTableReference),
                        UnqualifiedJoinType.OuterApply => TableRef(u.FirstTableReference) + " LEFT JOIN LATERAL " + TableRef(u.SecondTableReference) + " ON true",
                        _ => throw Unsupported(u),
                    };
                case JoinParenthesisTableReference p:
                    return "(" + TableRef(p.Join) + ")";
                default:
                    throw Unsupported(r);
            }
        }

        /// <summary>A column qualifier: alias/table, schema.table or db.schema.table.</summary>
        string Qualifier(IList<Identifier> ids) => ids.Count switch
        {
            1 => Q(ids[0].Value),
            2 => QRaw(Schema(null)) + "." + Q(ids[1].Value),
            3 => QRaw(Schema(string.IsNullOrEmpty(ids[0].Value) ? null : ids[0].Value)) + "." + Q(ids[2].Value),
            _ => throw new TSqlException(117, "The object name contains more than the maximum number of prefixes."),
        };

        string Column(ColumnReferenceExpression c)
        {
            var ids = c.MultiPartIdentifier?.Identifiers;
            switch (c.ColumnType)
            {
                case ColumnType.Wildcard:
                    return ids == null || ids.Count == 0 ? "*" : Qualifier(ids) + ".*";
                case ColumnType.Regular:
                    var col = Q(ids![^1].Value);
                    return ids.Count == 1 ? col : Qualifier(ids.Take(ids.Count - 1).ToList()) + "." + col;
                default:
                    throw Unsupported(c);
            }
        }

        // ---- INSERT / UPDATE / DELETE ----

        string Insert(InsertSpecification i)
        {
            // An OUTPUT clause or TOP on an INSERT is rejected here, and so is a target that is
            // not a named table. SQL Server allows OUTPUT and TOP on INSERT.
            if (i.OutputClause != null || i.OutputIntoClause != null || i.TopRowFilter != null || i.Target is not NamedTableReference target) throw Unsupported(i);
            var sb = new StringBuilder("INSERT INTO " + Table(target.SchemaObject));
            if (i.Columns.Count > 0) sb.Append(" (").Append(string.Join(", ", i.Columns.Select(c => Q(c.MultiPartIdentifier.Identifiers[^1].Value)))).Append(')');
            switch (i.InsertSource)
            {
                case ValuesInsertSource v when v.IsDefaultValues:
                    sb.Append(" DEFAULT VALUES");
                    break;
                case ValuesInsertSource v:
                    sb.Append(" VALUES ").Append(string.Join(", ", v.RowValues.Select(r => "(" + string.Join(", ", r.ColumnValues.Select(x => x is DefaultLiteral ? "DEFAULT" : Expr(x))) + ")")));
                    break;
                case SelectInsertSource s:
                    sb.Append(' ').Append(Query(s.Select, null));
                    break;
                default:
                    throw Unsupported(i.InsertSource);
            }
            return sb.ToString();
        }

        string Update(UpdateSpecification u)
        {
            // An OUTPUT clause or TOP on an UPDATE is rejected by this stub. SQL Server supports
            // both.
            if (u.OutputClause != null || u.OutputIntoClause != null || u.TopRowFilter != null || u.Target is not NamedTableReference target) throw Unsupported(u);
            var sets = string.Join(", ", u.SetClauses.Select(s => s is AssignmentSetClause { Variable: null, AssignmentKind: AssignmentKind.Equals, Column: { } col } a
                ? Q(col.MultiPartIdentifier.Identifiers[^1].Value) + " = " + (a.NewValue is DefaultLiteral ? "DEFAULT" : Expr(a.NewValue))
                : throw Unsupported(s)));
            var where = u.WhereClause == null ? null : Where(u.WhereClause);
            if (u.FromClause == null)
            {
                return "UPDATE " + Table(target.SchemaObject) + (target.Alias != null ? " AS " + Q(target.Alias.Value) : "") + " SET " + sets + (where == null ? "" : " WHERE " + where);
            }
            var (head, from, conditions) = Targeted(target, u.FromClause, "__target");
            if (where != null) conditions.Add("(" + where + ")");
            return "UPDATE " + head + " SET " + sets + (from.Length > 0 ? " FROM " + from : "") + (conditions.Count > 0 ? " WHERE " + string.Join(" AND ", conditions) : "");
        }

        string Delete(DeleteSpecification d)
        {
            // An OUTPUT clause or TOP on a DELETE is rejected by this stub. SQL Server supports
            // both.
            if (d.OutputClause != null || d.OutputIntoClause != null || d.TopRowFilter != null || d.Target is not NamedTableReference target) throw Unsupported(d);
            var where = d.WhereClause == null ? null : Where(d.WhereClause);
            if (d.FromClause == null)
            {
                return "DELETE FROM " + Table(target.SchemaObject) + (target.Alias != null ? " AS " + Q(target.Alias.Value) : "") + (where == null ? "" : " WHERE " + where);
            }
            var (head, from, conditions) = Targeted(target, d.FromClause, "__target");
            if (where != null) conditions.Add("(" + where + ")");
            return "DELETE FROM " + head + (from.Length > 0 ? " USING " + from : "") + (conditions.Count > 0 ? " WHERE " + string.Join(" AND ", conditions) : "");
        }

        /// <summary>UPDATE/DELETE t … FROM …: PostgreSQL names the target table separately from its FROM/USING list.
        /// When the FROM list is made of inner joins only, the target's occurrence is taken out of it (its join conditions
        /// go to WHERE); otherwise the target is joined to its occurrence on ctid (tables only).</summary>
        (string Head, string From, List<string> Conditions) Targeted(NamedTableReference target, FromClause fromClause, string alias)
        {
            var conditions = new List<string>();
            var n = target.SchemaObject;
            NamedTableReference? Matches(TableReference r) => r is NamedTableReference nt && (
                (n.SchemaIdentifier == null && n.DatabaseIdentifier == null && nt.Alias != null && t.PgName(nt.Alias.Value) == t.PgName(n.BaseIdentifier.Value))
                || (nt.Alias == null && Resolve(nt.SchemaObject) == Resolve(n))) ? nt : null;

            var leaves = new List<TableReference>();
            bool innerOnly = true;
            void Flatten(TableReference r)
            {
                switch (r)
                {
                    case QualifiedJoin { QualifiedJoinType: QualifiedJoinType.Inner } j:
                        Flatten(j.FirstTableReference);
                        Flatten(j.SecondTableReference);
                        conditions.Add("(" + Bool(j.SearchCondition) + ")");
                        break;
                    case UnqualifiedJoin { UnqualifiedJoinType: UnqualifiedJoinType.CrossJoin } c:
                        Flatten(c.FirstTableReference);
                        Flatten(c.SecondTableReference);
                        break;
                    case JoinParenthesisTableReference p: Flatten(p.Join); break;
                    case NamedTableReference or QueryDerivedTable: leaves.Add(r); break;
                    default: innerOnly = false; break;
                }
            }
            foreach (var r in fromClause.TableReferences) Flatten(r);
            var occurrences = innerOnly ? leaves.Select(Matches).Where(x => x != null).ToList() : new();
            if (innerOnly && occurrences.Count <= 1)
            {
                if (occurrences.Count == 0)
                {
                    // The target is not in the FROM list: SQL Server joins it to the FROM rows as PostgreSQL does.
                    return (Table(n), string.Join(", ", leaves.Select(TableRef)), conditions);
                }
                var occ = occurrences[0]!;
                var head = Table(occ.SchemaObject) + (occ.Alias != null ? " AS " + Q(occ.Alias.Value) : "");
                return (head, string.Join(", ", leaves.Where(l => l != occ).Select(TableRef)), conditions);
            }
            conditions.Clear();
            var real = fromClause.TableReferences.SelectMany(AllNamed).Select(Matches).FirstOrDefault(x => x != null) ?? throw Unsupported(target);
            var reference = real.Alias != null ? Q(real.Alias.Value) : QRaw(Resolve(real.SchemaObject).Table);
            conditions.Add($"{reference}.ctid = {QRaw(alias)}.ctid");
            return (Table(real.SchemaObject) + " AS " + QRaw(alias), From(fromClause), conditions);
        }

        static IEnumerable<NamedTableReference> AllNamed(TableReference r) => r switch
        {
            NamedTableReference n => [n],
            JoinTableReference j => AllNamed(j.FirstTableReference).Concat(AllNamed(j.SecondTableReference)),
            JoinParenthesisTableReference p => AllNamed(p.Join),
            _ => [],
        };

        // ---- expressions ----

        string Expr(ScalarExpression e)
        {
            switch (e)
            {
                case ColumnReferenceExpression c: return Column(c);
                case VariableReference v: return v.Name;
                case StringLiteral s: return L(s.Value);
                case IntegerLiteral i: return i.Value;
                case NumericLiteral n: return n.Value;
                case MoneyLiteral m: return m.Value;
                case NullLiteral: return "NULL";
                case ParenthesisExpression p: return "(" + Expr(p.Expression) + ")";
                // Only unary minus and plus are handled. The bitwise NOT operator (~), which SQL
                // Server supports, is rejected here.
                case UnaryExpression u:
                    return u.UnaryExpressionType switch
                    {
                        UnaryExpressionType.Negative => "-" + Expr(u.Expression),
                        UnaryExpressionType.Positive => Expr(u.Expression),
                        _ => throw Unsupported(u),
                    };
                case BinaryExpression b:
                    if (b.BinaryExpressionType == BinaryExpressionType.Add && (IsString(b.FirstExpression) || IsString(b.SecondExpression)))
                    {
                        return "(" + Expr(b.FirstExpression) + " || " + Expr(b.SecondExpression) + ")";
                    }
                    // Bitwise &, | and ^ fall to the unsupported branch in this stub. SQL Server
                    // evaluates them on integer operands.
                    var op = b.BinaryExpressionType switch
                    {
                        BinaryExpressionType.Add => " + ",
                        BinaryExpressionType.Subtract => " - ",
                        BinaryExpressionType.Multiply => " * ",
                        BinaryExpressionType.Divide => " / ",
                        BinaryExpressionType.Modulo => " % ",
                        _ => throw Unsupported(b),
                    };
                    return Expr(b.FirstExpression) + op + Expr(b.SecondExpression);
                case ScalarSubquery sq: return "(" + Query(sq.QueryExpression, null) + ")";
                case SearchedCaseExpression sc:
                    return "CASE" + string.Concat(sc.WhenClauses.Select(w => " WHEN " + Bool(w.WhenExpression) + " THEN " + Expr(w.ThenExpression)))
                        + (sc.ElseExpression != null ? " ELSE " + Expr(sc.ElseExpression) : "") + " END";
                case SimpleCaseExpression sc:
                    return "CASE " + Expr(sc.InputExpression) + string.Concat(sc.WhenClauses.Select(w => " WHEN " + Expr(w.WhenExpression) + " THEN " + Expr(w.ThenExpression)))
                        + (sc.ElseExpression != null ? " ELSE " + Expr(sc.ElseExpression) : "") + " END";
                case CoalesceExpression co: return "COALESCE(" + string.Join(", ", co.Expressions.Select(Expr)) + ")";
                case NullIfExpression ni: return "NULLIF(" + Expr(ni.FirstExpression) + ", " + Expr(ni.SecondExpression) + ")";
                case CastCall cc: return "CAST(" + Expr(cc.Parameter) + " AS " + CastType(cc.DataType) + ")";
                case ConvertCall cv:
                    if (cv.Style == null) return "CAST(" + Expr(cv.Parameter) + " AS " + CastType(cv.DataType) + ")";
                    if (cv.Style is IntegerLiteral { Value: "112" }) return "CAST(to_char(" + Expr(cv.Parameter) + ", 'YYYYMMDD') AS " + CastType(cv.DataType) + ")";
                    // Any CONVERT style other than 112 is rejected here. SQL Server defines many
                    // other date, time and number styles.
                    throw Unsupported(cv, "this CONVERT style");
                case ParameterlessCall pc when pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp:
                    return "CAST(clock_timestamp() AS timestamp(3))";
                case FunctionCall f: return Function(f);
                default: throw Unsupported(e);
            }
        }

        static bool IsString(ScalarExpression e) => e switch
        {
            StringLiteral => true,
            ParenthesisExpression p => IsString(p.Expression),
            BinaryExpression { BinaryExpressionType: BinaryExpressionType.Add } b => IsString(b.FirstExpression) || IsString(b.SecondExpression),
            CastCall c => IsStringType(c.DataType),
            ConvertCall c => IsStringType(c.DataType),
            FunctionCall f => f.FunctionName.Value.ToUpperInvariant() is "UPPER" or "LOWER" or "LTRIM" or "RTRIM" or "SUBSTRING" or "LEFT" or "RIGHT" or "REPLACE",
            _ => false,
        };

        static bool IsStringType(DataTypeReference dt) => dt is SqlDataTypeReference { SqlDataTypeOption: SqlDataTypeOption.Char or SqlDataTypeOption.VarChar or SqlDataTypeOption.NChar or SqlDataTypeOption.NVarChar or SqlDataTypeOption.Text or SqlDataTypeOption.NText };

        /// <summary>CAST/CONVERT target type: a character type without a length is 30 long, as in SQL Server.</summary>
        static string CastType(DataTypeReference dt) =>
            dt is SqlDataTypeReference { Parameters.Count: 0 } s && IsStringType(dt) && s.SqlDataTypeOption is not (SqlDataTypeOption.Text or SqlDataTypeOption.NText)
                ? (s.SqlDataTypeOption is SqlDataTypeOption.Char or SqlDataTypeOption.NChar ? "char(30)" : "varchar(30)")
                : PgType(dt);

        string Function(FunctionCall f)
        {
            if (f.CallTarget != null || f.WithinGroupClause != null) throw Unsupported(f);
            var name = f.FunctionName.Value.ToUpperInvariant();
            var distinct = f.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "";
            string Args() => distinct + string.Join(", ", f.Parameters.Select(Expr));
            // A function missing from this switch gives error 195 ("not a recognized built-in
            // function name") in this stub. SQL Server recognizes many such functions as
            // built-ins, for example DATEADD, DATEDIFF, CHARINDEX and CONCAT. A function called
            // with an OVER clause that is not an aggregate or ranking function listed here is
            // rejected as unsupported.
            string text = name switch
            {
                "COUNT" => "CAST(count(" + Args() + ")" + Over(f) + " AS integer)",
                "COUNT_BIG" => "count(" + Args() + ")" + Over(f),
                "SUM" or "MAX" or "MIN" or "AVG" => name.ToLowerInvariant() + "(" + Args() + ")" + Over(f),
                "ROW_NUMBER" or "RANK" or "DENSE_RANK" when f.OverClause != null && f.Parameters.Count == 0 => name.ToLowerInvariant() + "()" + Over(f),
                _ when f.OverClause != null => throw Unsupported(f),
                "ISNULL" when f.Parameters.Count == 2 => "COALESCE(" + Args() + ")",
                "GETDATE" when f.Parameters.Count == 0 => "CAST(clock_timestamp() AS timestamp(3))",
                "LEN" when f.Parameters.Count == 1 => "length(rtrim(" + Args() + "))",
                "UNICODE" when f.Parameters.Count == 1 => "ascii(" + Args() + ")", // LINQ to SQL compares char members through it
                "UPPER" or "LOWER" or "LTRIM" or "RTRIM" or "REPLACE" or "SUBSTRING" or "LEFT" or "RIGHT" or "ABS" or "ROUND" or "FLOOR" or "CEILING"
                    => name.ToLowerInvariant() + "(" + Args() + ")",
                "OBJECT_ID" when f.Parameters.Count is 1 or 2 && f.Parameters[0] is StringLiteral s => $"to_regclass({L(RegName(s.Value))})",
                _ => throw new TSqlException(195, $"'{f.FunctionName.Value}' is not a recognized built-in function name."),
            };
            return text;
        }

        string Over(FunctionCall f)
        {
            var o = f.OverClause;
            if (o == null) return "";
            // A window frame clause such as ROWS BETWEEN or RANGE BETWEEN is rejected by this
            // stub. SQL Server supports frames in an OVER clause.
            if (o.WindowFrameClause != null) throw Unsupported(o);
            var parts = new List<string>();
            if (o.Partitions.Count > 0) parts.Add("PARTITION BY " + string.Join(", ", o.Partitions.Select(Expr)));
            if (o.OrderByClause != null) parts.Add("ORDER BY " + OrderBy(o.OrderByClause));
            return " OVER (" + string.Join(" ", parts) + ")";
        }

        /// <summary>The PostgreSQL relation name (for to_regclass) of a T-SQL object name given as a string.</summary>
        string RegName(string objectName)
        {
            var name = Parser.ParseSchemaObjectName(new StringReader(objectName), out var errors);
            if (errors.Count > 0 || name == null) throw new TSqlException(102, $"Incorrect syntax near '{objectName}'.");
            var (schema, table) = Resolve(name);
            return schema == null ? "pg_temp." + QRaw(table) : QRaw(schema) + "." + QRaw(table);
        }

        // ---- predicates ----

        string Bool(BooleanExpression b)
        {
            switch (b)
            {
                case BooleanComparisonExpression c:
                    var op = c.ComparisonType switch
                    {
                        BooleanComparisonType.Equals => " = ",
                        BooleanComparisonType.NotEqualToBrackets or BooleanComparisonType.NotEqualToExclamation => " <> ",
                        BooleanComparisonType.GreaterThan => " > ",
                        BooleanComparisonType.LessThan => " < ",
                        BooleanComparisonType.GreaterThanOrEqualTo or BooleanComparisonType.NotLessThan => " >= ",
                        BooleanComparisonType.LessThanOrEqualTo or BooleanComparisonType.NotGreaterThan => " <= ",
                        _ => throw Unsupported(c),
                    };
                    return Flag(c.FirstExpression, c.SecondExpression) + op + Flag(c.SecondExpression, c.FirstExpression);
                case BooleanBinaryExpression bb:
                    // Comparison and logical predicates are handled, but a few others are not.
                    // Full-text predicates such as CONTAINS and FREETEXT, and comparisons with
                    // ALL, ANY or SOME subqueries, fall to the unsupported branch here. SQL Server
                    // supports them.
                    return Bool(bb.FirstExpression) + (bb.BinaryExpressionType == BooleanBinaryExpressionType.And ? " AND " : " OR ") + Bool(bb.SecondExpression);
                case BooleanNotExpression n: return "NOT " + Bool(n.Expression);
                case BooleanParenthesisExpression p: return "(" + Bool(p.Expression) + ")";
                case BooleanIsNullExpression isNull:
                    // A string parameter comes untyped; alone in IS NULL PostgreSQL could not determine its type.
                    var tested = isNull.Expression is VariableReference ? "CAST(" + Expr(isNull.Expression) + " AS text)" : Expr(isNull.Expression);
                    return tested + (isNull.IsNot ? " IS NOT NULL" : " IS NULL");
                case InPredicate inp:
                    return Expr(inp.Expression) + (inp.NotDefined ? " NOT IN (" : " IN (")
                        + (inp.Subquery != null ? Query(inp.Subquery.QueryExpression, null) : string.Join(", ", inp.Values.Select(Expr))) + ")";
                case LikePredicate like:
                    if (like.OdbcEscape) throw Unsupported(like);
                    // SQL Server's LIKE ignores trailing blanks of the matched value and is case-insensitive (CI collation).
                    return "rtrim(" + Expr(like.FirstExpression) + (like.NotDefined ? ") NOT ILIKE " : ") ILIKE ") + Expr(like.SecondExpression)
                        + (like.EscapeExpression != null ? " ESCAPE " + Expr(like.EscapeExpression) : "");
                case ExistsPredicate ex:
                    return SysObjectsExists(ex) ?? "EXISTS (" + Query(ex.Subquery.QueryExpression, null) + ")";
                case BooleanTernaryExpression tern:
                    var between = tern.TernaryExpressionType switch
                    {
                        BooleanTernaryExpressionType.Between => " BETWEEN ",
                        BooleanTernaryExpressionType.NotBetween => " NOT BETWEEN ",
                        _ => throw Unsupported(tern),
                    };
                    return Expr(tern.FirstExpression) + between + Expr(tern.SecondExpression) + " AND " + Expr(tern.ThirdExpression);
                default:
                    throw Unsupported(b);
            }
        }

        /// <summary>LINQ to SQL compares a bit parameter with 1/0 (@p0 = 1); PostgreSQL has no boolean = integer.</summary>
        string Flag(ScalarExpression e, ScalarExpression other) =>
            e is VariableReference && other is IntegerLiteral { Value: "0" or "1" } ? "CAST(" + Expr(e) + " AS integer)" : Expr(e);

        /// <summary>EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'name') [AND type in (N'U')]) →
        /// a test on PostgreSQL's catalog (type U: an ordinary table).</summary>
        string? SysObjectsExists(ExistsPredicate ex)
        {
            if (ex.Subquery.QueryExpression is not QuerySpecification { FromClause.TableReferences: [NamedTableReference { SchemaObject: var so }], WhereClause: { } where }
                || !string.Equals(so.SchemaIdentifier?.Value, "sys", StringComparison.OrdinalIgnoreCase)
                || !string.Equals(so.BaseIdentifier.Value, "objects", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            string? objectName = null;
            var types = new List<string>();
            void Walk(BooleanExpression b)
            {
                switch (b)
                {
                    case BooleanBinaryExpression { BinaryExpressionType: BooleanBinaryExpressionType.And } a: Walk(a.FirstExpression); Walk(a.SecondExpression); break;
                    case BooleanParenthesisExpression p: Walk(p.Expression); break;
                    case BooleanComparisonExpression { ComparisonType: BooleanComparisonType.Equals, FirstExpression: ColumnReferenceExpression c, SecondExpression: FunctionCall { Parameters: [StringLiteral s, ..] } f }
                        when c.MultiPartIdentifier.Identifiers[^1].Value.Equals("object_id", StringComparison.OrdinalIgnoreCase) && f.FunctionName.Value.Equals("OBJECT_ID", StringComparison.OrdinalIgnoreCase):
                        objectName = s.Value;
                        break;
                    case InPredicate { NotDefined: false, Subquery: null, Expression: ColumnReferenceExpression c } i
                        when c.MultiPartIdentifier.Identifiers[^1].Value.Equals("type", StringComparison.OrdinalIgnoreCase) && i.Values.All(v => v is StringLiteral):
                        types.AddRange(i.Values.Select(v => ((StringLiteral)v).Value.Trim().ToUpperInvariant()));
                        break;
                    case BooleanComparisonExpression { ComparisonType: BooleanComparisonType.Equals, FirstExpression: ColumnReferenceExpression c, SecondExpression: StringLiteral s }
                        when c.MultiPartIdentifier.Identifiers[^1].Value.Equals("type", StringComparison.OrdinalIgnoreCase):
                        types.Add(s.Value.Trim().ToUpperInvariant());
                        break;
                    default: throw Unsupported(ex, "this sys.objects query");
                }
            }
            Walk(where.SearchCondition);
            if (objectName == null) throw Unsupported(ex, "this sys.objects query");
            var kinds = new List<string>();
            foreach (var type in types.DefaultIfEmpty("U"))
            {
                switch (type)
                {
                    case "U": kinds.Add("'r'"); kinds.Add("'p'"); break;
                    case "V": case "SN": kinds.Add("'v'"); break;
                    // Only sys.objects types U, V and SN are mapped to catalog kinds. Any other
                    // type code, such as P for a procedure or FN for a function, is rejected here.
                    // SQL Server lists those objects in sys.objects.
                    default: throw Unsupported(ex, $"sys.objects type '{type}'");
                }
            }
            return $"EXISTS (SELECT 1 FROM pg_catalog.pg_class WHERE oid = to_regclass({L(RegName(objectName))}) AND relkind IN ({string.Join(", ", kinds.Distinct())}))";
        }
    }
}
