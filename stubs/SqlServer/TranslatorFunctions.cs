// stubs/SqlServer (the SQL Server replacement): T-SQL built-in functions written as PostgreSQL.
// Most keep their name and are made under it in prelude.sql (LEN, CHARINDEX, DATEADD …); the
// rest are renamed or rewritten here.
using System;
using System.Collections.Generic;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServer
{
    public sealed partial class Translator
    {
        /// <summary>The error a CATCH block is handling, for ERROR_MESSAGE() and ERROR_NUMBER().</summary>
        public string ErrorMessage; public int ErrorNumber;

        static readonly Dictionary<string, string> Renamed = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["ISNULL"] = "coalesce", ["COUNT_BIG"] = "count", ["SUM"] = "tsql_sum", ["AVG"] = "tsql_avg",
            ["STDEV"] = "stddev_samp", ["STDEVP"] = "stddev_pop", ["VAR"] = "var_samp", ["VARP"] = "var_pop",
            ["LOG"] = "ln", ["LOG10"] = "log", ["CEILING"] = "ceil", ["RAND"] = "random", ["CHAR"] = "chr", ["NCHAR"] = "chr",
            ["UNICODE"] = "ascii", ["NEWSEQUENTIALID"] = "newid", ["SYSDATETIME"] = "getdate", ["SYSUTCDATETIME"] = "getutcdate",
            ["CURRENT_TIMESTAMP"] = "getdate", ["REPLICATE"] = "repeat", ["LEN"] = "len", ["USER_NAME"] = "suser_sname",
        };

        static readonly Dictionary<string, string> DateParts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["year"] = "year", ["yy"] = "year", ["yyyy"] = "year", ["quarter"] = "quarter", ["qq"] = "quarter", ["q"] = "quarter",
            ["month"] = "month", ["mm"] = "month", ["m"] = "month", ["dayofyear"] = "dayofyear", ["dy"] = "dayofyear", ["y"] = "dayofyear",
            ["day"] = "day", ["dd"] = "day", ["d"] = "day", ["week"] = "week", ["wk"] = "week", ["ww"] = "week",
            ["weekday"] = "weekday", ["dw"] = "weekday", ["w"] = "weekday", ["hour"] = "hour", ["hh"] = "hour",
            ["minute"] = "minute", ["mi"] = "minute", ["n"] = "minute", ["second"] = "second", ["ss"] = "second", ["s"] = "second",
            ["millisecond"] = "millisecond", ["ms"] = "millisecond", ["microsecond"] = "microsecond", ["mcs"] = "microsecond",
            ["nanosecond"] = "nanosecond", ["ns"] = "nanosecond", ["iso_week"] = "isowk", ["isowk"] = "isowk", ["isoww"] = "isowk",
        };

        void Function(FunctionCall fc)
        {
            var name = fc.FunctionName.Value;
            var args = fc.Parameters;
            if (fc.CallTarget != null)
            {
                // dbo.f(…): a function of the database (made by CREATE FUNCTION in public).
                if (fc.CallTarget is MultiPartIdentifierCallTarget mp && mp.MultiPartIdentifier.Identifiers.Count == 1
                    && mp.MultiPartIdentifier.Identifiers[0].Value.Equals("dbo", StringComparison.OrdinalIgnoreCase))
                { Append(Quote(name) + "("); List(args); Append(")"); return; }
                throw new TsqlException(50000, "Function call target of " + name + " is not supported.");
            }
            switch (name.ToUpperInvariant())
            {
                case "COUNT":
                    Append("CAST(count(");
                    if (fc.UniqueRowFilter == UniqueRowFilter.Distinct) Append("DISTINCT ");
                    List(args); Append(")");
                    if (fc.OverClause != null) { Append(" "); Node(fc.OverClause); }
                    Append(" AS integer)");
                    return;
                case "DATEADD": case "DATEDIFF": case "DATEPART": case "DATENAME": case "DATEDIFF_BIG": case "DATETRUNC":
                    var part = args[0] is ColumnReferenceExpression cr ? cr.MultiPartIdentifier.Identifiers[0].Value
                        : args[0] is Literal sl ? sl.Value : null;
                    if (part == null || !DateParts.TryGetValue(part, out var canon)) throw new TsqlException(155, "'" + part + "' is not a recognized " + name.ToLowerInvariant() + " option.");
                    Append(name.ToLowerInvariant().Replace("datediff_big", "datediff") + "('" + canon + "'");
                    for (int i = 1; i < args.Count; i++)
                    {
                        Append(", ");
                        // A date written as a string is a datetime here (not the number of days some overloads take).
                        if (args[i] is StringLiteral) { Append("CAST("); Node(args[i]); Append(" AS timestamp)"); }
                        else Node(args[i]);
                    }
                    Append(")");
                    return;
                case "REPLACE":
                    // PostgreSQL can't search text under the case-insensitive collation.
                    Append("replace(CAST("); Node(args[0]); Append(" AS text) COLLATE \"default\", CAST(");
                    Node(args[1]); Append(" AS text) COLLATE \"default\", "); Node(args[2]); Append(")");
                    return;
                case "ROUND":
                    Append(args.Count == 3 ? "tsql_round(" : "round(CAST("); Node(args[0]);
                    if (args.Count == 3) { Append(", "); Node(args[1]); Append(", "); Node(args[2]); Append(")"); return; }
                    Append(" AS numeric)"); if (args.Count > 1) { Append(", "); Node(args[1]); }
                    Append(")");
                    return;
                case "ISNULL":
                    Append(TwoTyped(args) ? "tsql_coalesce(" : "coalesce("); List(args); Append(")");
                    return;
                case "ERROR_MESSAGE": Append(ErrorMessage == null ? "CAST(NULL AS text)" : "'" + ErrorMessage.Replace("'", "''") + "'"); return;
                case "ERROR_NUMBER": Append(ErrorMessage == null ? "CAST(NULL AS integer)" : ErrorNumber.ToString()); return;
                // ERROR_SEVERITY gives 16 for every caught error in this stub, where SQL Server
                // returns the severity of the error actually raised.
                case "ERROR_SEVERITY": Append(ErrorMessage == null ? "CAST(NULL AS integer)" : "16"); return;
                // ERROR_STATE gives 1 for every caught error in this stub, where SQL Server
                // returns the state the error was raised with.
                case "ERROR_STATE": Append(ErrorMessage == null ? "CAST(NULL AS integer)" : "1"); return;
            }
            Append(Renamed.TryGetValue(name, out var pg) ? pg : name.ToLowerInvariant());
            Append("(");
            if (fc.UniqueRowFilter == UniqueRowFilter.Distinct) Append("DISTINCT ");
            List(args);
            Append(")");
            if (fc.OverClause != null) { Append(" "); Node(fc.OverClause); }
        }
    }
}
