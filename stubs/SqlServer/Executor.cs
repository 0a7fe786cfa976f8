// stubs/SqlServer (the SQL Server replacement): runs one T-SQL batch on PostgreSQL. The batch is
// parsed with ScriptDom; DECLARE/SET/IF/WHILE/TRY/transactions and the variables live here, every
// other statement is translated (Translator) and sent to PostgreSQL one by one, with its variables
// bound as parameters. Results, row counts and errors go to the sink as SQL Server would send them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Npgsql;

namespace SqlServer
{
    public static class Executor
    {
        public static void Run(Session s, string tsql, IReadOnlyList<SqlParam> parameters, IResultSink sink)
        {
            var script = (TSqlScript)new TSql160Parser(true).Parse(new StringReader(tsql), out var errors);
            if (errors.Count > 0)
            {
                var e = errors[0];
                sink.Error(102, "Incorrect syntax near line " + e.Line + ", column " + e.Column + ": " + e.Message, 15);
                return;
            }
            var b = new Batch(s, sink);
            foreach (var p in parameters ?? new SqlParam[0])
                b.Vars[p.Name.StartsWith("@") ? p.Name : "@" + p.Name] = new Variable { Name = p.Name.StartsWith("@") ? p.Name : "@" + p.Name, TypeName = p.TypeName, Value = p.Value, Param = p };
            // Any error that reaches these handlers ends the whole batch, and later statements do
            // not run. SQL Server, by contrast, ends only the failing statement for most errors,
            // such as a key violation, and goes on with the batch unless XACT_ABORT is on.
            try
            {
                foreach (var batch in script.Batches)
                    foreach (var st in batch.Statements) b.Exec(st);
            }
            catch (Batch.Return) { }
            catch (TsqlException e) { sink.Error(e.Number, e.Message); }
            catch (PostgresException e) { var (n, m) = Batch.Map(e, b.Original); sink.Error(n, m); }
            catch (NpgsqlException e) { sink.Error(50000, e.Message, 20); }
            finally
            {
                // The identity tables are reseeded here, and the set of tables belongs to this
                // Batch, so an IDENTITY_INSERT left ON lasts only until the batch ends. In SQL
                // Server that setting stays on for the session until it is turned OFF.
                try { b.ReseedAll(); } catch (Exception) { }
                b.DropTableVariables();
                foreach (var v in b.Vars.Values)
                    if (v.Param != null && v.Param.IsOutput) v.Param.Value = v.Value;
            }
        }
    }

    /// <summary>One batch being run: its variables, the last row count, the statement in hand.</summary>
    sealed partial class Batch
    {
        public sealed class Return : Exception { }
        sealed class Break : Exception { }
        sealed class Continue : Exception { }

        readonly Session s;
        readonly IResultSink sink;
        public readonly Dictionary<string, Variable> Vars = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
        long rowCount;
        string errorMessage; int errorNumber;
        static readonly ConditionalWeakTable<Session, StrongBox<int>> tranCount = new ConditionalWeakTable<Session, StrongBox<int>>();

        public Batch(Session s, IResultSink sink) { this.s = s; this.sink = sink; }

        public string Original(string pgName) => pgName == null ? null : NameMap.Original(s, pgName);

        Variable Lookup(string name) => Vars.TryGetValue(name, out var v) ? v : null;

        Translator T(TSqlFragment f) =>
            new Translator(f, Lookup) { RowCount = rowCount, TranCount = s.Transaction == null ? 0 : Math.Max(Count().Value, 1), ErrorMessage = errorMessage, ErrorNumber = errorNumber };

        public void Exec(TSqlStatement st)
        {
            switch (st)
            {
                case SelectStatement sel: Select(sel); break;
                case InsertStatement _: case UpdateStatement _: case DeleteStatement _: Dml((DataModificationStatement)st); break;
                case DeclareVariableStatement d:
                    foreach (var e in d.Declarations)
                    {
                        var v = Vars[e.VariableName.Value] = new Variable { Name = e.VariableName.Value, TypeName = TypeText(e.DataType) };
                        if (e.Value != null) Assign(v, e.Value, AssignmentKind.Equals);
                    }
                    break;
                case DeclareTableVariableStatement dt: DeclareTable(dt.Body); break;
                case SetVariableStatement sv:
                    if (sv.Expression == null) throw new TsqlException(50000, "This form of SET @variable is not supported.");
                    Assign(T(sv).Var(sv.Variable.Name), sv.Expression, sv.AssignmentKind);
                    break;
                case SetIdentityInsertStatement ii:
                    // Rows given their identity values: the sequence goes on after the highest, as in SQL Server.
                    var table = Translator.Name(ii.Table);
                    if (ii.IsOn) identityInsert.Add(table); else { identityInsert.Remove(table); Reseed(table); }
                    break;
                // These SET options are accepted and do nothing, unlike SQL Server. There, SET
                // ROWCOUNT limits the rows a statement touches, SET NOCOUNT ON stops the row-count
                // messages, and the isolation level changes locking.
                case PredicateSetStatement _: case SetRowCountStatement _:
                case SetTransactionIsolationLevelStatement _: case SetStatisticsStatement _:
                // PRINT sends nothing to the client here. SQL Server sends its text as an
                // informational message, which SqlClient raises as InfoMessage.
                case SetOffsetsStatement _: case SetCommandStatement _: case PrintStatement _: case SetErrorLevelStatement _:
                case AlterTableConstraintModificationStatement _: case CheckpointStatement _:
                    break;
                case BeginTransactionStatement _:
                    // Nested: only @@TRANCOUNT grows (a transaction the client began counts as one).
                    if (s.Transaction == null) { s.Transaction = s.Connection.BeginTransaction(); Count().Value = 1; }
                    else Count().Value = Math.Max(Count().Value, 1) + 1;
                    break;
                case CommitTransactionStatement _:
                    if (s.Transaction == null) throw new TsqlException(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                    Count().Value = Math.Max(Count().Value, 1) - 1;
                    if (Count().Value == 0) { s.Transaction.Commit(); s.Transaction = null; }
                    break;
                case RollbackTransactionStatement rb:
                    if (s.Transaction == null) throw new TsqlException(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                    // Only a savepoint saved by this same batch is found, because the savepoints
                    // set belongs to the Batch. Any other name rolls back the whole transaction.
                    // In SQL Server a name that is neither a savepoint nor the outermost
                    // transaction's name raises error 6401 instead.
                    if (rb.Name != null && Count().Value > 0 && savepoints.Contains(rb.Name.Value)) { s.Transaction.Rollback(Savepoint(rb.Name.Value)); break; }
                    s.Transaction.Rollback(); s.Transaction = null; Count().Value = 0;
                    break;
                case SaveTransactionStatement sv:
                    if (s.Transaction == null) throw new TsqlException(628, "Cannot issue SAVE TRANSACTION when there is no active transaction.");
                    savepoints.Add(sv.Name.Value); s.Transaction.Save(Savepoint(sv.Name.Value));
                    break;
                case BeginEndBlockStatement be: foreach (var x in be.StatementList.Statements) Exec(x); break;
                case IfStatement i:
                    if (Condition(i.Predicate)) Exec(i.ThenStatement);
                    else if (i.ElseStatement != null) Exec(i.ElseStatement);
                    break;
                case WhileStatement w:
                    for (int guard = 0; Condition(w.Predicate); guard++)
                    {
                        if (guard > 1000000) throw new TsqlException(50000, "WHILE loop ran too long.");
                        try { Exec(w.Statement); } catch (Break) { break; } catch (Continue) { }
                    }
                    break;
                case BreakStatement _: throw new Break();
                case ContinueStatement _: throw new Continue();
                case ReturnStatement _: throw new Return();
                case TryCatchStatement tc:
                    try { foreach (var x in tc.TryStatements.Statements) Exec(x); }
                    catch (Exception e) when (e is TsqlException || e is PostgresException)
                    {
                        (errorNumber, errorMessage) = e is PostgresException pe ? Map(pe, Original) : (((TsqlException)e).Number, e.Message);
                        try { foreach (var x in tc.CatchStatements.Statements) Exec(x); }
                        finally { errorMessage = null; errorNumber = 0; }
                    }
                    break;
                // This differs from SQL Server in three ways. The message's printf-style arguments
                // are not substituted. A severity of 10 or less is dropped instead of sent as an
                // informational message. A severity of 11 or more ends the batch instead of
                // letting it go on.
                case RaiseErrorStatement re:
                    var msg = Convert.ToString(Eval(re.FirstParameter));
                    var sev = Convert.ToInt32(Eval(re.SecondParameter));
                    if (sev >= 11) throw new TsqlException(50000, msg);
                    break;
                case ThrowStatement th:
                    if (th.ErrorNumber == null) throw new TsqlException(errorNumber, errorMessage);
                    throw new TsqlException(Convert.ToInt32(Eval(th.ErrorNumber)), Convert.ToString(Eval(th.Message)));
                case UseStatement u: Use(u.DatabaseName.Value); break;
                case CreateTableStatement ct: CreateTable(ct); break;
                case FunctionStatementBody fn: CreateFunction(fn); break;
                case TriggerStatementBody tr: CreateTrigger(tr); break;
                case CreateIndexStatement ci: NonQuery(CreateIndex(ci), null); break;
                case AlterTableAddTableElementStatement at: AlterTableAdd(at); break;
                case AlterTableAlterColumnStatement ac: AlterColumn(ac); break;
                case ExecuteStatement ex: Execute(ex); break;
                case DropIndexStatement di: DropIndex(di); break;
                case ViewStatementBody vw:
                    NonQuery((vw is CreateViewStatement ? "" : "DROP VIEW IF EXISTS " + Translator.Name(vw.SchemaObjectName) + "; ")
                        + "CREATE VIEW" + T(vw).Text(vw).Substring(vw is CreateOrAlterViewStatement ? "CREATE OR ALTER VIEW".Length : vw is AlterViewStatement ? "ALTER VIEW".Length : "CREATE VIEW".Length), T(vw));
                    NameMap.Register(this, s, new[] { vw.SchemaObjectName.BaseIdentifier.Value }.Concat(Names(First(vw.SelectStatement.QueryExpression)) ?? new List<string>()).Where(n => n != ""));
                    break;
                // BACKUP and RESTORE never run here; they always give the device error followed by
                // 3013, whatever device is named.
                case BackupDatabaseStatement bd:
                    sink.Error(3201, "Cannot open backup device '" + Device(bd.Devices) + "'. Operating system error 3(The system cannot find the path specified.).");
                    throw new TsqlException(3013, "BACKUP DATABASE is terminating abnormally.");
                case RestoreStatement rs:
                    sink.Error(3201, "Cannot open backup device '" + Device(rs.Devices) + "'. Operating system error 3(The system cannot find the path specified.).");
                    throw new TsqlException(3013, "RESTORE DATABASE is terminating abnormally.");
                // ALTER DATABASE always fails here, with 5011 and then 5069, even where SQL Server
                // would allow it.
                case AlterDatabaseStatement ad:
                    sink.Error(5011, "User does not have permission to alter database '" + ad.DatabaseName?.Value + "', the database does not exist, or the database is not in a state that allows access checks.");
                    throw new TsqlException(5069, "ALTER DATABASE statement failed.");
                // Creating or altering users, logins and roles is always refused with 15247,
                // whatever the caller's rights.
                case CreateUserStatement _: case AlterUserStatement _: case CreateLoginStatement _: case AlterLoginStatement _: case AlterRoleStatement _:
                    throw new TsqlException(15247, "User does not have permission to perform this action.");
                case DropUserStatement du:
                    throw new TsqlException(15151, "Cannot drop the user '" + du.Name.Value + "', because it does not exist or you do not have permission.");
                case AlterAuthorizationStatement _:
                    throw new TsqlException(15151, "Cannot find the user, because it does not exist or you do not have permission.");
                default:
                    NonQuery(T(st).Text(st), T(st));
                    break;
            }
        }

        readonly HashSet<string> identityInsert = new HashSet<string>();
        void Reseed(string table) => Internal("SELECT tsql_reseed('" + table.Replace("'", "''") + "')");
        public void ReseedAll() { foreach (var t in identityInsert) Reseed(t); }

        static string Device(IList<DeviceInfo> d) => d.Count > 0 && d[0].PhysicalDevice is StringLiteral l ? l.Value : "";

        StrongBox<int> Count() => tranCount.GetOrCreateValue(s);
        readonly HashSet<string> savepoints = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static string Savepoint(string name) => "tsql_" + name.ToLowerInvariant();

        void Use(string db)
        {
            if (db.Equals(s.Database, StringComparison.OrdinalIgnoreCase)) return;
            if (new[] { "master", "model", "msdb", "tempdb" }.Contains(db.ToLowerInvariant()))
                throw new TsqlException(916, "The server principal \"galsanex\" is not able to access the database \"" + db + "\" under the current security context.");
            if (s.Transaction != null) throw new TsqlException(50000, "USE can't change the database inside a transaction.");
            var c = s.Open(db);
            s.Connection.Dispose();
            s.Connection = c; s.Database = db;
        }

        /// <summary>EXEC: sp_executesql runs its batch here; other procedures are Procedures' (the membership ones).</summary>
        void Execute(ExecuteStatement ex)
        {
            var pr = ex.ExecuteSpecification.ExecutableEntity as ExecutableProcedureReference;
            var name = pr?.ProcedureReference?.ProcedureReference?.Name?.BaseIdentifier.Value
                ?? throw new TsqlException(50000, "EXEC of a string or a procedure variable is not supported.");
            // System procedures beginning sp_add, sp_drop, sp_change or sp_grant are always
            // refused, whatever the caller's rights.
            if (name.StartsWith("sp_add", StringComparison.OrdinalIgnoreCase) || name.StartsWith("sp_drop", StringComparison.OrdinalIgnoreCase)
                || name.StartsWith("sp_change", StringComparison.OrdinalIgnoreCase) || name.StartsWith("sp_grant", StringComparison.OrdinalIgnoreCase))
                throw new TsqlException(15247, "User does not have permission to perform this action.");
            var args = pr.Parameters;
            var list = new List<SqlParam>();
            var given = new Dictionary<ExecuteParameter, SqlParam>();
            int rv = 0;
            // sp_executesql pairs the declared parameters with arguments first by @name and
            // otherwise by position after the first two. Its inner batch runs on the same Session,
            // so transactions and @@TRANCOUNT carry through it.
            if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                var sql = Convert.ToString(Eval(args[0].ParameterValue));
                var decls = args.Count > 1 ? Convert.ToString(Eval(args[1].ParameterValue)) : "";
                var declared = decls.Split(',').Select(d => d.Trim()).Where(d => d != "").ToList();
                for (int i = 0; i < declared.Count; i++)
                {
                    var parts = declared[i].Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                    var type = parts.Length > 1 ? parts[1].Trim() : null;
                    bool output = type != null && (type.EndsWith(" OUTPUT", StringComparison.OrdinalIgnoreCase) || type.EndsWith(" OUT", StringComparison.OrdinalIgnoreCase));
                    if (output) type = type.Substring(0, type.LastIndexOf(' ')).Trim();
                    var arg = args.Skip(2).FirstOrDefault(a => a.Variable != null && a.Variable.Name.Equals(parts[0], StringComparison.OrdinalIgnoreCase))
                        ?? (i + 2 < args.Count && args[i + 2].Variable == null ? args[i + 2] : null);
                    list.Add(new SqlParam { Name = parts[0], TypeName = type, Value = arg == null ? null : Eval(arg.ParameterValue), IsOutput = output });
                    if (arg != null) given[arg] = list.Last();
                }
                Executor.Run(s, sql, list, sink);
            }
            else
            {
                foreach (var a in args)
                    list.Add(given[a] = new SqlParam
                    {
                        Name = a.Variable?.Name, IsOutput = a.IsOutput, Value = Eval(a.ParameterValue),
                        TypeName = a.ParameterValue is VariableReference v ? T(a).Var(v.Name).TypeName : null,
                    });
                // Apart from sp_executesql, only the procedures that Procedures knows can be run.
                // Any other name gives 2812, the same number SQL Server uses for a missing
                // procedure.
                if (!Procedures.TryRun(s, name, list, sink, out rv)) throw new TsqlException(2812, "Could not find stored procedure '" + name + "'.");
            }
            foreach (var g in given)
                if (g.Key.IsOutput && g.Key.ParameterValue is VariableReference v)
                {
                    var target = T(g.Key).Var(v.Name);
                    target.Value = Coerce(g.Value.Value, target);
                }
            if (ex.ExecuteSpecification.Variable != null) Vars[ex.ExecuteSpecification.Variable.Name].Value = rv;
        }

        // ---- variables ----

        static string TypeText(DataTypeReference d) =>
            d.Name.BaseIdentifier.Value + (d is ParameterizedDataTypeReference p && p.Parameters.Count > 0
                ? "(" + string.Join(",", p.Parameters.Select(x => x is MaxLiteral ? "max" : x.Value)) + ")" : "");

        void Assign(Variable v, ScalarExpression e, AssignmentKind kind)
        {
            var t = T(e);
            var text = t.Text(e);
            if (kind != AssignmentKind.Equals) text = t.ParamOf(v) + " " + Translator.CompoundOp(kind) + " (" + text + ")";
            v.Value = Coerce(Scalar("SELECT " + text, t), v);
        }

        static object Coerce(object value, Variable v)
        {
            if (value == null || string.IsNullOrEmpty(v.TypeName)) return value;
            var t = Types.DbType(v.TypeName, value);
            var (_, clr) = Types.FromPg(t == NpgsqlTypes.NpgsqlDbType.Numeric ? "numeric" : Types.ToPg(v.TypeName));
            return Types.FromPgValue(Types.ForBinding(value, t), clr);
        }

        object Eval(ScalarExpression e)
        {
            var t = T(e);
            return Scalar("SELECT " + t.Text(e), t);
        }

        bool Condition(BooleanExpression p)
        {
            var t = T(p);
            return Convert.ToInt32(Scalar("SELECT CASE WHEN " + t.Text(p) + " THEN 1 ELSE 0 END", t)) == 1;
        }

        object Scalar(string sql, Translator t)
        {
            object r = null;
            Run(sql, t, rd => { if (rd.FieldCount > 0 && rd.Read()) r = rd.IsDBNull(0) ? null : Types.FromPgValue(rd.GetValue(0), rd.GetFieldType(0)); });
            return r;
        }

        void DeclareTable(DeclareTableVariableBody body)
        {
            var name = body.VariableName.Value;
            var v = Vars[name] = new Variable { Name = name, TempTable = name.ToLowerInvariant() };
            NonQuery("DROP TABLE IF EXISTS pg_temp." + Translator.Quote(v.TempTable), null);
            NonQuery("CREATE TEMP TABLE " + Translator.Quote(v.TempTable) + " (" + TableBody(T(body), body.Definition, v.TempTable, out _) + ")", null);
        }

        public void DropTableVariables()
        {
            foreach (var v in Vars.Values.Where(x => x.TempTable != null))
                try { using (var c = new NpgsqlCommand("DROP TABLE IF EXISTS pg_temp." + Translator.Quote(v.TempTable), s.Connection, s.Transaction)) c.ExecuteNonQuery(); }
                catch (Exception) { }
        }

        // ---- queries ----

        void Select(SelectStatement sel)
        {
            var t = T(sel);
            var q = First(sel.QueryExpression);
            if (q != null && q.SelectElements.Any(x => x is SelectSetVariable))
            {
                var sets = q.SelectElements.Cast<SelectSetVariable>().ToList();
                var text = t.Text(sel);
                var vars = sets.Select(x => t.Var(x.Variable.Name)).ToList();
                object[] last = null;
                long n = 0;
                Run(text, t, rd => { while (rd.Read()) { n++; last = new object[rd.FieldCount]; for (int i = 0; i < last.Length; i++) last[i] = rd.IsDBNull(i) ? null : Types.FromPgValue(rd.GetValue(i), rd.GetFieldType(i)); } });
                if (last != null) for (int i = 0; i < vars.Count; i++) vars[i].Value = Coerce(last[i], vars[i]);
                rowCount = n;
                return;
            }
            Query(t.Text(sel), t, Names(q));
        }

        static QuerySpecification First(QueryExpression q)
        {
            while (true)
            {
                switch (q)
                {
                    case QuerySpecification s: return s;
                    case BinaryQueryExpression b: q = b.FirstQueryExpression; break;
                    case QueryParenthesisExpression p: q = p.QueryExpression; break;
                    default: return null;
                }
            }
        }

        /// <summary>The result column names as SQL Server gives them (the alias, or the column as written),
        /// null for a star (taken from the table's names).</summary>
        static List<string> Names(QuerySpecification q)
        {
            if (q == null || q.SelectElements.Any(x => !(x is SelectScalarExpression))) return null;
            return q.SelectElements.Cast<SelectScalarExpression>().Select(x =>
                x.ColumnName != null ? x.ColumnName.Value
                : x.Expression is ColumnReferenceExpression c && c.MultiPartIdentifier != null ? c.MultiPartIdentifier.Identifiers.Last().Value
                : "").ToList();
        }

        void Dml(DataModificationStatement st)
        {
            var t = T(st);
            var spec = st is InsertStatement i ? (DataModificationSpecification)i.InsertSpecification
                : st is UpdateStatement u ? u.UpdateSpecification : ((DeleteStatement)st).DeleteSpecification;
            var text = t.Text(st);
            // SQL Server accepts TOP (n) in INSERT, UPDATE and DELETE; here such a statement is
            // refused.
            if (spec.TopRowFilter != null) throw new TsqlException(50000, "TOP in INSERT/UPDATE/DELETE is not supported.");
            if (spec.OutputIntoClause != null)
            {
                // OUTPUT … INTO @table: the rows RETURNING gives are inserted by the same statement.
                var into = spec.OutputIntoClause;
                string target = into.IntoTable is VariableTableReference vt ? Translator.Quote(t.Var(vt.Variable.Name).TempTable)
                    : Translator.Name(((NamedTableReference)into.IntoTable).SchemaObject);
                var cols = into.IntoTableColumns.Count > 0 ? " (" + string.Join(", ", into.IntoTableColumns.Select(c => Translator.Quote(c.MultiPartIdentifier.Identifiers.Last().Value))) + ")" : "";
                text = "WITH \"tsql_output\" AS (" + text + ") INSERT INTO " + target + cols + " SELECT * FROM \"tsql_output\"";
            }
            if (spec.OutputClause != null) Query(text, t, Names(spec.OutputClause.SelectColumns));
            else NonQuery(text, t);
        }

        static List<string> Names(IList<SelectElement> cols) =>
            cols.All(x => x is SelectScalarExpression) ? cols.Cast<SelectScalarExpression>().Select(x => x.ColumnName?.Value
                ?? (x.Expression as ColumnReferenceExpression)?.MultiPartIdentifier?.Identifiers.Last().Value ?? "").ToList() : null;

        void Query(string sql, Translator t, List<string> names)
        {
            NameMap.Load(s);
            Run(sql, t, rd =>
            {
                if (rd.FieldCount == 0) { rowCount = rd.RecordsAffected; sink.Done(rowCount); return; }
                var cols = new ResultColumn[rd.FieldCount];
                for (int i = 0; i < cols.Length; i++)
                {
                    var (type, clr) = Types.FromPg(rd.GetDataTypeName(i));
                    cols[i] = new ResultColumn { Name = names != null && i < names.Count ? names[i]
                        : t != null && t.Written.TryGetValue(rd.GetName(i), out var w) ? w : NameMap.Original(s, rd.GetName(i)), TypeName = type, ClrType = clr };
                }
                var rows = new List<object[]>();
                while (rd.Read())
                {
                    var r = new object[cols.Length];
                    for (int i = 0; i < r.Length; i++) r[i] = rd.IsDBNull(i) ? null : Types.FromPgValue(rd.GetValue(i), cols[i].ClrType);
                    rows.Add(r);
                }
                rowCount = rows.Count;
                sink.Rows(cols, rows);
            });
        }

        long NonQuery(string sql, Translator t)
        {
            long n = -1;
            Run(sql, t, rd => n = rd.RecordsAffected);
            rowCount = Math.Max(n, 0);
            sink.Done(n);
            return n;
        }

        /// <summary>Runs one PostgreSQL statement, inside a savepoint when a transaction is open so that
        /// its failure leaves the transaction usable, as SQL Server's does.</summary>
        void Run(string sql, Translator t, Action<NpgsqlDataReader> read)
        {
            if (Environment.GetEnvironmentVariable("TSQL_TRACE") == "1") Console.Error.WriteLine("PG> " + sql);
            using (var cmd = new NpgsqlCommand(sql, s.Connection, s.Transaction))
            {
                cmd.CommandTimeout = 0;
                if (t != null)
                    foreach (var v in t.Used)
                    {
                        var type = Types.DbType(v.TypeName, v.Value);
                        cmd.Parameters.Add(new NpgsqlParameter { NpgsqlDbType = type, Value = Types.ForBinding(v.Value, type) });
                    }
                var tx = s.Transaction;
                if (tx != null) tx.Save("tsql_stmt");
                try
                {
                    using (var rd = cmd.ExecuteReader()) read(rd);
                    if (tx != null) tx.Release("tsql_stmt");
                }
                catch (PostgresException)
                {
                    if (tx != null) tx.Rollback("tsql_stmt");
                    throw;
                }
            }
        }

        /// <summary>A PostgreSQL error as SQL Server's number and message.</summary>
        public static (int, string) Map(PostgresException e, Func<string, string> name = null)
        {
            name = name ?? (x => x);
            switch (e.SqlState)
            {
                case "23505":
                    var pk = e.ConstraintName != null && (e.ConstraintName.StartsWith("pk", StringComparison.OrdinalIgnoreCase) || e.ConstraintName.EndsWith("_pkey"));
                    return (pk ? 2627 : 2601, "Violation of " + (pk ? "PRIMARY KEY" : "UNIQUE KEY") + " constraint '" + name(e.ConstraintName) + "'. Cannot insert duplicate key in object 'dbo." + name(e.TableName) + "'." + KeyValue(e.Detail));
                case "23503":
                    return (547, "The " + (e.MessageText.Contains("update or delete") ? "DELETE" : "INSERT") + " statement conflicted with the REFERENCE constraint \"" + name(e.ConstraintName) + "\". The conflict occurred in table \"dbo." + name(e.TableName) + "\". (" + e.MessageText + ")");
                case "23502": return (515, "Cannot insert the value NULL into column '" + e.ColumnName + "', table '" + e.TableName + "'; column does not allow nulls. INSERT fails.");
                case "23514": return (547, "The statement conflicted with the CHECK constraint \"" + e.ConstraintName + "\".");
                case "42P01": return (208, "Invalid object name '" + Between(e.MessageText, "relation \"", "\"") + "'.");
                case "42703": return (207, "Invalid column name '" + Between(e.MessageText, "column \"", "\"").Split('.').Last() + "'.");
                case "42883": return (4121, e.MessageText);
                case "22012": return (8134, "Divide by zero error encountered.");
                case "22001": return (8152, "String or binary data would be truncated.");
                case "40P01": return (1205, "Transaction was deadlocked on lock resources with another process and has been chosen as the deadlock victim. Rerun the transaction.");
                case "42P07": return (2714, "There is already an object named '" + Between(e.MessageText, "relation \"", "\"") + "' in the database.");
                // A PostgreSQL error whose state is not listed here keeps PostgreSQL's text and
                // takes the number 50000. SQL Server would report its own number for the same
                // failure.
                default: return (50000, e.MessageText);
            }
        }

        static string KeyValue(string detail)
        {
            if (detail == null || !detail.Contains(")=(")) return "";
            return " The duplicate key value is (" + Between(detail, ")=(", ") already") + ").";
        }

        static string Between(string s, string a, string b)
        {
            int i = s.IndexOf(a, StringComparison.Ordinal);
            if (i < 0) return s;
            i += a.Length;
            int j = s.IndexOf(b, i, StringComparison.Ordinal);
            return j < 0 ? s.Substring(i) : s.Substring(i, j - i);
        }
    }
}
