// stubs/SqlServer (the SQL Server replacement): turns one parsed T-SQL fragment into PostgreSQL text.
// The fragment's own tokens are copied, except for the nodes that differ between the two dialects
// (names, variables, functions, types, TOP, APPLY, LIKE …), which are written anew. Names are
// lower-cased and double-quoted; dbo is PostgreSQL's public schema. Variables become $n
// parameters of the statement (or "@name" inside a function body).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServer
{
    /// <summary>A variable of a batch (or a parameter of sp_executesql).</summary>
    public sealed class Variable
    {
        public string Name;
        public string TypeName;
        public object Value;
        public string TempTable;   // a table variable: the temp table that holds it
        public SqlParam Param;     // the caller's parameter, for output values
    }

    /// <summary>Raised for T-SQL the translation can't carry; Number is SQL Server's error number.</summary>
    public sealed class TsqlException : Exception
    {
        public readonly int Number;
        public TsqlException(int number, string message) : base(message) { Number = number; }
    }

    public sealed partial class Translator
    {
        readonly IList<TSqlParserToken> toks;
        readonly Dictionary<int, List<TSqlFragment>> starts = new Dictionary<int, List<TSqlFragment>>();
        readonly HashSet<TSqlFragment> active = new HashSet<TSqlFragment>();
        readonly Func<string, Variable> lookup;
        StringBuilder sb = new StringBuilder();
        /// <summary>The names the fragment writes, by their lower-case form (for result column names).</summary>
        public readonly Dictionary<string, string> Written = new Dictionary<string, string>();
        /// <summary>Variables the text refers to, in $n order.</summary>
        public readonly List<Variable> Used = new List<Variable>();
        /// <summary>Inside a function body variables are written as "@name", not as $n.</summary>
        public bool FunctionBody;
        /// <summary>The last statement's row count, for @@ROWCOUNT.</summary>
        public long RowCount;
        /// <summary>The session's open transactions, for @@TRANCOUNT.</summary>
        public int TranCount;

        public Translator(TSqlFragment root, Func<string, Variable> lookup)
        {
            toks = root.ScriptTokenStream;
            this.lookup = lookup;
            root.Accept(new Collector(this));
            foreach (var l in starts.Values) l.Sort((a, b) => b.LastTokenIndex - a.LastTokenIndex);
        }

        sealed class Collector : TSqlFragmentVisitor
        {
            readonly Translator t;
            public Collector(Translator t) { this.t = t; }
            public override void Visit(TSqlFragment f)
            {
                if (f is Identifier id && !t.Written.ContainsKey(id.Value.ToLowerInvariant())) t.Written[id.Value.ToLowerInvariant()] = id.Value;
                if (f.FirstTokenIndex < 0 || !IsSpecial(f)) return;
                if (!t.starts.TryGetValue(f.FirstTokenIndex, out var l)) t.starts[f.FirstTokenIndex] = l = new List<TSqlFragment>();
                l.Add(f);
            }
        }

        static bool IsSpecial(TSqlFragment f)
        {
            switch (f)
            {
                case Identifier _: case SchemaObjectName _: case VariableReference _: case GlobalVariableExpression _:
                case VariableTableReference _: case FunctionCall _: case ConvertCall _: case TryConvertCall _: case TryCastCall _:
                case DataTypeReference _: case SelectScalarExpression _: case UnqualifiedJoin _: case NamedTableReference _:
                case LikePredicate _: case IIfCall _: case ParameterlessCall _: case WithCtesAndXmlNamespaces _:
                case ColumnReferenceExpression _: case LeftFunctionCall _: case RightFunctionCall _:
                case AssignmentSetClause _: case OutputClause _: case SelectSetVariable _: case CoalesceExpression _:
                case ExpressionWithSortOrder _: case CastCall _: case OutputIntoClause _:
                case InsertSpecification _: case DeleteSpecification _: case UpdateSpecification _:
                case SelectStatement _: case IntegerLiteral _: case StringLiteral _: case BinaryLiteral _: case MoneyLiteral _:
                    return true;
                case QuerySpecification q: return q.TopRowFilter != null;
                default: return false;
            }
        }

        /// <summary>The PostgreSQL text of a fragment.</summary>
        public string Text(TSqlFragment f)
        {
            var keep = sb; sb = new StringBuilder();
            Node(f);
            var s = sb.ToString(); sb = keep;
            return s.Trim().TrimEnd(';').Trim();
        }

        void Node(TSqlFragment f)
        {
            if (f == null) return;
            if (f.FirstTokenIndex >= 0 && IsSpecial(f) && active.Add(f))
            {
                try { Special(f); } finally { active.Remove(f); }
            }
            else Tokens(f.FirstTokenIndex, f.LastTokenIndex);
        }

        void Tokens(int from, int to)
        {
            for (int i = from; i <= to && i >= 0;)
            {
                TSqlFragment g = null;
                if (starts.TryGetValue(i, out var l)) g = l.FirstOrDefault(x => x.LastTokenIndex <= to && !active.Contains(x));
                if (g != null) { Node(g); i = g.LastTokenIndex + 1; }
                else Token(toks[i++]);
            }
        }

        void Token(TSqlParserToken t)
        {
            switch (t.TokenType)
            {
                case TSqlTokenType.Semicolon: return;
                case TSqlTokenType.UnicodeStringLiteral: sb.Append(t.Text.Substring(1)); return;
                case TSqlTokenType.QuotedIdentifier: sb.Append(Quote(Unbracket(t.Text))); return;
                case TSqlTokenType.SingleLineComment: sb.Append(t.Text.TrimEnd('\r', '\n')).Append('\n'); return;
                default: sb.Append(t.Text); return;
            }
        }

        void Between(TSqlFragment a, TSqlFragment b) => Tokens(a.LastTokenIndex + 1, b.FirstTokenIndex - 1);
        void Append(string s) => sb.Append(s);

        static string Unbracket(string s) =>
            s.Length > 1 && (s[0] == '[' || s[0] == '"') ? s.Substring(1, s.Length - 2).Replace("]]", "]").Replace("\"\"", "\"") : s;

        public static string Quote(string name) => "\"" + name.ToLowerInvariant().Replace("\"", "\"\"") + "\"";

        /// <summary>A table or function name: server, database and dbo dropped (dbo is public).</summary>
        public static string Name(SchemaObjectName n)
        {
            var schema = n.SchemaIdentifier?.Value;
            var b = n.BaseIdentifier.Value;
            if (schema == null || schema.Equals("dbo", StringComparison.OrdinalIgnoreCase)) return Quote(b);
            if (schema.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase)) return "sys." + Quote("information_schema_" + b);
            return Quote(schema) + "." + Quote(b);
        }

        string Param(Variable v)
        {
            if (FunctionBody) return Quote(v.Name);
            int i = Used.IndexOf(v);
            if (i < 0) { Used.Add(v); i = Used.Count - 1; }
            // Strings compare case-insensitively, as under SQL Server's default collation.
            return v.TypeName != null && Types.IsString(Types.ToPg(v.TypeName)) || v.TypeName == null && v.Value is string
                ? "$" + (i + 1) + "::tsql_text" : "$" + (i + 1);
        }

        public string ParamOf(Variable v) => Param(v);

        public Variable Var(string name)
        {
            var v = lookup(name);
            if (v == null) throw new TsqlException(137, "Must declare the scalar variable \"" + name + "\".");
            return v;
        }

        void List(IEnumerable<TSqlFragment> items, string sep = ", ")
        {
            bool first = true;
            foreach (var x in items) { if (!first) Append(sep); first = false; Node(x); }
        }

        void Special(TSqlFragment f)
        {
            switch (f)
            {
                case Identifier id: Append(Quote(id.Value)); break;
                case SchemaObjectName n: Append(Name(n)); break;
                case VariableReference v: Append(Param(Var(v.Name))); break;
                case VariableTableReference vt:
                    Append(Quote(Var(vt.Variable.Name).TempTable ?? throw new TsqlException(1087, "Must declare the table variable \"" + vt.Variable.Name + "\".")));
                    if (vt.Alias != null) { Append(" AS "); Node(vt.Alias); }
                    break;
                case GlobalVariableExpression g: Append(Global(g.Name)); break;
                case ColumnReferenceExpression c:
                    var ids = c.MultiPartIdentifier?.Identifiers;
                    if (ids != null && ids.Count > 2) { Node(ids[ids.Count - 2]); Append("."); Node(ids[ids.Count - 1]); }
                    else Tokens(f.FirstTokenIndex, f.LastTokenIndex);
                    break;
                case IntegerLiteral i: Append(i.Value); break;
                case StringLiteral s: Append("'" + s.Value.Replace("'", "''") + "'"); break;
                case MoneyLiteral m: Append(m.Value.TrimStart('$')); break;
                case BinaryLiteral b: Append("'\\x" + b.Value.Substring(2) + "'::bytea"); break;
                case DataTypeReference d: Append(Types.ToPg(d)); break;
                case FunctionCall fc: Function(fc); break;
                case LeftFunctionCall l: Append("left("); List(l.Parameters); Append(")"); break;
                case RightFunctionCall r: Append("right("); List(r.Parameters); Append(")"); break;
                case ConvertCall cv: Convert(cv.DataType, cv.Parameter, cv.Style); break;
                case TryConvertCall tc: Convert(tc.DataType, tc.Parameter, tc.Style); break;
                case TryCastCall tcc: Convert(tcc.DataType, tcc.Parameter, null); break;
                case CastCall cc: Convert(cc.DataType, cc.Parameter, null); break;
                case CoalesceExpression ce:
                    // COALESCE(bit, 0): PostgreSQL has no common type for boolean and integer; unlike ISNULL
                    // the result has the type of higher precedence (int).
                    Append(TwoTyped(ce.Expressions) ? "tsql_coalesce_p(" : "coalesce("); List(ce.Expressions); Append(")");
                    break;
                case ExpressionWithSortOrder o:
                    // SQL Server sorts NULL lowest.
                    Node(o.Expression);
                    Append(o.SortOrder == SortOrder.Descending ? " DESC NULLS LAST" : " NULLS FIRST");
                    break;
                case IIfCall iif: Append("CASE WHEN "); Node(iif.Predicate); Append(" THEN "); Node(iif.ThenExpression); Append(" ELSE "); Node(iif.ElseExpression); Append(" END"); break;
                case ParameterlessCall p:
                    // Only CURRENT_TIMESTAMP keeps its meaning. The other parameterless calls
                    // (CURRENT_USER, SESSION_USER, SYSTEM_USER, USER) all become one fixed string
                    // literal, whereas SQL Server returns the actual user name.
                    Append(p.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp ? "LOCALTIMESTAMP" : "'galsanex'");
                    break;
                case SelectScalarExpression se:
                    Node(se.Expression);
                    if (se.ColumnName != null) Append(" AS " + Quote(se.ColumnName.Value));
                    break;
                case UnqualifiedJoin uj:
                    Node(uj.FirstTableReference);
                    switch (uj.UnqualifiedJoinType)
                    {
                        case UnqualifiedJoinType.CrossApply: Append(" CROSS JOIN LATERAL "); Node(uj.SecondTableReference); break;
                        case UnqualifiedJoinType.OuterApply: Append(" LEFT JOIN LATERAL "); Node(uj.SecondTableReference); Append(" ON TRUE"); break;
                        default: Between(uj.FirstTableReference, uj.SecondTableReference); Node(uj.SecondTableReference); break;
                    }
                    break;
                case NamedTableReference nt:
                    Node(nt.SchemaObject);
                    if (nt.Alias != null) { Append(" AS "); Node(nt.Alias); }
                    break;
                case LikePredicate lp:
                    // SQL Server's default collation is case-insensitive: ILIKE, under the default collation
                    // (PostgreSQL can't LIKE under the case-insensitive one the tables use).
                    Append("("); Node(lp.FirstExpression); Append(") COLLATE \"default\"");
                    Append(lp.NotDefined ? " NOT ILIKE (" : " ILIKE ("); Node(lp.SecondExpression); Append(") COLLATE \"default\"");
                    if (lp.EscapeExpression != null) { Append(" ESCAPE "); Node(lp.EscapeExpression); }
                    break;
                case WithCtesAndXmlNamespaces w:
                    Append("WITH RECURSIVE "); List(w.CommonTableExpressions);
                    break;
                case QuerySpecification q:
                    // TOP (n) → LIMIT n at the end of the query.
                    Tokens(q.FirstTokenIndex, q.TopRowFilter.FirstTokenIndex - 1);
                    Tokens(q.TopRowFilter.LastTokenIndex + 1, q.LastTokenIndex);
                    if (q.TopRowFilter.Percent)
                    {
                        // TOP 100 PERCENT (as views were written to allow ORDER BY) is every row.
                        if ((q.TopRowFilter.Expression as ParenthesisExpression)?.Expression is Literal l100 && l100.Value == "100" || q.TopRowFilter.Expression is Literal l && l.Value == "100") break;
                        // Any TOP … PERCENT other than 100 raises error 50000, whereas SQL Server
                        // returns that share of the rows.
                        throw new TsqlException(50000, "TOP … PERCENT is not supported.");
                    }
                    Append(" LIMIT "); Node(q.TopRowFilter.Expression);
                    break;
                case SelectStatement ss:
                    // OPTION (…) hints are dropped.
                    int end = ss.OptimizerHints.Count > 0 ? ss.QueryExpression.LastTokenIndex : ss.LastTokenIndex;
                    if (ss.Into != null)
                    {
                        Tokens(ss.FirstTokenIndex, ss.Into.FirstTokenIndex - 1);
                        if (ss.Into.BaseIdentifier.Value.StartsWith("#")) Append("TEMP ");
                        Tokens(ss.Into.FirstTokenIndex, end);
                    }
                    else Tokens(ss.FirstTokenIndex, end);
                    break;
                case AssignmentSetClause a:
                    // SQL Server accepts SET @v = column = value in an UPDATE, but here it raises
                    // error 50000.
                    if (a.Variable != null) throw new TsqlException(50000, "SET @variable = column = … is not supported.");
                    var cids = a.Column.MultiPartIdentifier.Identifiers;
                    Node(cids[cids.Count - 1]);
                    Append(a.AssignmentKind == AssignmentKind.Equals ? " = " : " = " + Quote(cids[cids.Count - 1].Value) + " " + CompoundOp(a.AssignmentKind) + " ");
                    Node(a.NewValue);
                    break;
                case InsertSpecification ins: Insert(ins); break;
                case UpdateSpecification up: Update(up); break;
                case DeleteSpecification del: Delete(del); break;
                case OutputClause oc: Append(" RETURNING "); Returning(oc.SelectColumns); break;
                case SelectSetVariable ssv:
                    if (ssv.AssignmentKind != AssignmentKind.Equals) Append(Param(Var(ssv.Variable.Name)) + " " + CompoundOp(ssv.AssignmentKind) + " ");
                    Append("("); Node(ssv.Expression); Append(")");
                    break;
                case OutputIntoClause _: break; // written by the statement (see Executor)
                default: Tokens(f.FirstTokenIndex, f.LastTokenIndex); break;
            }
        }

        /// <summary>COALESCE/ISNULL of two values of known types (not NULL or a string literal): through tsql_coalesce,
        /// which also takes bit with 0 and 1.</summary>
        static bool TwoTyped(IList<ScalarExpression> e) => e.Count == 2 && !e.Any(x => x is NullLiteral || x is StringLiteral);

        public static string CompoundOp(AssignmentKind k)
        {
            switch (k)
            {
                case AssignmentKind.AddEquals: return "+";
                case AssignmentKind.SubtractEquals: return "-";
                case AssignmentKind.MultiplyEquals: return "*";
                case AssignmentKind.DivideEquals: return "/";
                case AssignmentKind.ModEquals: return "%";
                case AssignmentKind.BitwiseAndEquals: return "&";
                case AssignmentKind.BitwiseOrEquals: return "|";
                default: return "#";
            }
        }

        string Global(string name)
        {
            switch (name.ToUpperInvariant())
            {
                // @@ROWCOUNT is written as a literal taken from RowCount when the text is made,
                // whereas SQL Server reads it when the statement runs.
                case "@@ROWCOUNT": return RowCount.ToString(CultureInfo.InvariantCulture);
                // @@IDENTITY becomes a scope_identity() call, whereas SQL Server's @@IDENTITY also
                // sees identity values made in other scopes, such as triggers.
                case "@@IDENTITY": return "scope_identity()";
                // @@ERROR is always 0 here, whereas SQL Server gives the error number of the
                // statement just run.
                case "@@ERROR": return "0";
                case "@@TRANCOUNT": return TranCount.ToString(CultureInfo.InvariantCulture);
                // @@VERSION, @@SERVERNAME and @@SERVICENAME are fixed strings here, not values
                // read from the running server as in SQL Server.
                case "@@VERSION": return "'Microsoft SQL Server 2019 (replacement on PostgreSQL)'";
                case "@@SERVERNAME": case "@@SERVICENAME": return "'GALSANEX'";
                case "@@SPID": return "pg_backend_pid()";
                // @@FETCH_STATUS is always -1 here, so a cursor loop sees no row, whereas SQL
                // Server gives 0 after a successful FETCH.
                case "@@FETCH_STATUS": return "-1";
                case "@@LANGID": return "0";
                case "@@LANGUAGE": return "'us_english'";
                case "@@DATEFIRST": return "7";
                // Other global variables that SQL Server defines, such as @@NESTLEVEL or
                // @@OPTIONS, raise error 50000 here.
                default: throw new TsqlException(50000, "Global variable " + name + " is not supported.");
            }
        }

        /// <summary>OUTPUT INSERTED.x, DELETED.y … as a RETURNING list.</summary>
        public void Returning(IList<SelectElement> cols)
        {
            bool first = true;
            foreach (var c in cols)
            {
                if (!first) Append(", "); first = false;
                if (c is SelectScalarExpression se && se.Expression is ColumnReferenceExpression cr)
                {
                    var ids = cr.MultiPartIdentifier?.Identifiers;
                    // SQL Server allows DELETED columns in an OUTPUT list, but here they raise
                    // error 50000.
                    if (ids != null && ids.Count == 2 && ids[0].Value.Equals("DELETED", StringComparison.OrdinalIgnoreCase))
                        throw new TsqlException(50000, "OUTPUT DELETED is not supported.");
                    if (cr.ColumnType == ColumnType.Wildcard) Append("*");
                    else Node(ids[ids.Count - 1]);
                    if (se.ColumnName != null) Append(" AS " + Quote(se.ColumnName.Value));
                    else if (ids != null) Append(" AS " + Quote(ids[ids.Count - 1].Value));
                }
                else if (c is SelectStarExpression) Append("*");
                else Node(c);
            }
        }

        void Insert(InsertSpecification ins)
        {
            Append("INSERT INTO "); Node(ins.Target);
            if (ins.Columns.Count > 0)
            {
                Append(" (");
                bool first = true;
                foreach (var c in ins.Columns) { if (!first) Append(", "); first = false; var ids = c.MultiPartIdentifier.Identifiers; Node(ids[ids.Count - 1]); }
                Append(")");
            }
            Append(" ");
            Node(ins.InsertSource);
            if (ins.OutputClause != null) Node(ins.OutputClause);
            else if (ins.OutputIntoClause != null) { Append(" RETURNING "); Returning(ins.OutputIntoClause.SelectColumns); }
        }

        void Update(UpdateSpecification up)
        {
            var (target, others, conds) = SplitFrom(up.Target, up.FromClause);
            Append("UPDATE "); Node(target);
            Append(" SET "); List(up.SetClauses);
            if (others.Count > 0) { Append(" FROM "); List(others); }
            Where(conds, up.WhereClause);
            if (up.OutputClause != null) Node(up.OutputClause);
            else if (up.OutputIntoClause != null) { Append(" RETURNING "); Returning(up.OutputIntoClause.SelectColumns); }
        }

        void Delete(DeleteSpecification del)
        {
            var (target, others, conds) = SplitFrom(del.Target, del.FromClause);
            Append("DELETE FROM "); Node(target);
            if (others.Count > 0) { Append(" USING "); List(others); }
            Where(conds, del.WhereClause);
            if (del.OutputClause != null) Node(del.OutputClause);
        }

        void Where(List<BooleanExpression> conds, WhereClause where)
        {
            if (where?.SearchCondition != null) conds.Add(where.SearchCondition);
            // SQL Server supports WHERE CURRENT OF a cursor, but here it raises error 50000.
            if (where != null && where.Cursor != null) throw new TsqlException(50000, "WHERE CURRENT OF is not supported.");
            if (conds.Count == 0) return;
            Append(" WHERE ");
            for (int i = 0; i < conds.Count; i++) { if (i > 0) Append(" AND "); Append("("); Node(conds[i]); Append(")"); }
        }

        /// <summary>UPDATE/DELETE … FROM: PostgreSQL names the target table after UPDATE / DELETE FROM and lists
        /// only the other tables; T-SQL lists it in FROM too (by its alias or name). Inner joins are flattened,
        /// their ON conditions going to WHERE.</summary>
        (TableReference, List<TableReference>, List<BooleanExpression>) SplitFrom(TableReference target, FromClause from)
        {
            var tables = new List<TableReference>();
            var conds = new List<BooleanExpression>();
            if (from == null) return (target, tables, conds);
            foreach (var r in from.TableReferences) Flatten(r, tables, conds);
            var name = (target as NamedTableReference)?.SchemaObject.BaseIdentifier.Value;
            var match = name == null ? null : tables.OfType<NamedTableReference>().FirstOrDefault(n =>
                (n.Alias != null && n.Alias.Value.Equals(name, StringComparison.OrdinalIgnoreCase))
                || (n.Alias == null && n.SchemaObject.BaseIdentifier.Value.Equals(name, StringComparison.OrdinalIgnoreCase)));
            if (match == null)
            {
                if (conds.Count > 0) throw new TsqlException(50000, "UPDATE/DELETE … FROM with an outer join is not supported.");
                return (target, tables, conds);
            }
            tables.Remove(match);
            return (match, tables, conds);
        }

        static void Flatten(TableReference r, List<TableReference> tables, List<BooleanExpression> conds)
        {
            if (r is QualifiedJoin j && j.QualifiedJoinType == QualifiedJoinType.Inner)
            {
                Flatten(j.FirstTableReference, tables, conds); Flatten(j.SecondTableReference, tables, conds);
                conds.Add(j.SearchCondition);
            }
            else if (r is JoinParenthesisTableReference p) Flatten(p.Join, tables, conds);
            else tables.Add(r);
        }

        void Convert(DataTypeReference type, ScalarExpression value, ScalarExpression style)
        {
            var pg = Types.ToPg(type);
            if (style != null && (pg == "text" || pg.StartsWith("varchar") || pg.StartsWith("char")))
            {
                Append("tsql_style("); Node(value); Append(", "); Node(style); Append(")");
                return;
            }
            // To a string: as SQL Server writes the value (datetime 'Jan  5 2024  3:04PM', uniqueidentifier upper case, bit 1/0).
            if (Types.IsString(pg)) { Append("CAST(tsql_str("); Node(value); Append(") AS " + pg + ")"); return; }
            Append("CAST("); Node(value); Append(" AS " + pg + ")");
        }
    }
}
