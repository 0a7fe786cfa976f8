// stubs/SqlServer (the SQL Server replacement): the types of the two servers. T-SQL types become
// PostgreSQL ones in DDL, CAST/CONVERT and DECLARE; PostgreSQL result columns are reported with the
// T-SQL type and CLR type the client's reader expects; parameters are bound with their declared type.
using System;
using System.Globalization;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using NpgsqlTypes;

namespace SqlServer
{
    public static class Types
    {
        /// <summary>A T-SQL type as written in the batch → PostgreSQL.</summary>
        public static string ToPg(DataTypeReference d)
        {
            var args = d is ParameterizedDataTypeReference p ? p.Parameters.Select(x => x is MaxLiteral ? "max" : x.Value).ToArray() : new string[0];
            return ToPg(d.Name.BaseIdentifier.Value, args);
        }

        /// <summary>A T-SQL type given by name ("nvarchar(4000)", "int", "decimal(19,4)") → PostgreSQL.</summary>
        public static string ToPg(string typeName)
        {
            var (name, args) = Split(typeName);
            return ToPg(name, args);
        }

        static (string, string[]) Split(string typeName)
        {
            typeName = (typeName ?? "").Trim();
            int i = typeName.IndexOf('(');
            if (i < 0) return (typeName, new string[0]);
            return (typeName.Substring(0, i).Trim(), typeName.Substring(i + 1).TrimEnd(')').Split(',').Select(x => x.Trim()).ToArray());
        }

        static string ToPg(string name, string[] a)
        {
            string len = a.Length > 0 ? a[0] : null;
            switch (name.ToLowerInvariant())
            {
                case "uniqueidentifier": return "uuid";
                case "bit": return "boolean";
                // tinyint shares smallint here, so a column or variable of it takes negative
                // values and values above 255, which SQL Server rejects with an arithmetic
                // overflow.
                case "tinyint": case "smallint": return "smallint";
                case "int": case "integer": return "integer";
                case "bigint": return "bigint";
                case "decimal": case "numeric": case "dec": return a.Length == 0 ? "numeric(18,0)" : "numeric(" + string.Join(",", a) + ")";
                case "money": return "numeric(19,4)";
                case "smallmoney": return "numeric(10,4)";
                case "float": return len != null && int.Parse(len) <= 24 ? "real" : "double precision";
                case "real": return "real";
                case "datetime": case "smalldatetime": return "timestamp";
                // datetime2 of precision 6 or 7, and datetime2 with no precision, become timestamp
                // with microseconds, so the seventh fractional digit that SQL Server keeps (100
                // ns) is lost.
                case "datetime2": return len != null && int.Parse(len) < 6 ? "timestamp(" + len + ")" : "timestamp";
                case "date": return "date";
                // A fractional-seconds precision written on time is ignored here, unlike SQL
                // Server, which honours it.
                case "time": return "time";
                // PostgreSQL's timestamptz keeps the instant but not the offset it was written
                // with, so a datetimeoffset here does not give back its original offset as SQL
                // Server does.
                case "datetimeoffset": return "timestamptz";
                case "char": case "nchar": return "char(" + (len ?? "1") + ")";
                // varchar with no length becomes unbounded text here, whereas SQL Server takes it
                // as length 1 in a declaration and 30 in CAST or CONVERT.
                case "varchar": case "nvarchar": return len == null || len.Equals("max", StringComparison.OrdinalIgnoreCase) ? "text" : "varchar(" + len + ")";
                case "text": case "ntext": case "xml": case "sql_variant": return "text";
                case "sysname": return "varchar(128)";
                case "binary": case "varbinary": case "image": case "timestamp": case "rowversion": return "bytea";
                default: throw new TsqlException(2715, "Column, parameter, or variable: Cannot find data type " + name + ".");
            }
        }

        public static bool IsString(string pgType) => pgType == "text" || pgType.StartsWith("varchar") || pgType.StartsWith("char(");

        /// <summary>The Npgsql type to bind a value of a T-SQL type with.</summary>
        public static NpgsqlDbType DbType(string typeName, object value)
        {
            if (string.IsNullOrEmpty(typeName)) return FromValue(value);
            var pg = ToPg(typeName);
            switch (pg)
            {
                case "uuid": return NpgsqlDbType.Uuid;
                case "boolean": return NpgsqlDbType.Boolean;
                case "smallint": return NpgsqlDbType.Smallint;
                case "integer": return NpgsqlDbType.Integer;
                case "bigint": return NpgsqlDbType.Bigint;
                case "real": return NpgsqlDbType.Real;
                case "double precision": return NpgsqlDbType.Double;
                case "date": return NpgsqlDbType.Date;
                case "time": return NpgsqlDbType.Time;
                case "timestamptz": return NpgsqlDbType.TimestampTz;
                case "bytea": return NpgsqlDbType.Bytea;
            }
            if (pg.StartsWith("numeric")) return NpgsqlDbType.Numeric;
            if (pg.StartsWith("timestamp")) return NpgsqlDbType.Timestamp;
            return NpgsqlDbType.Text;
        }

        static NpgsqlDbType FromValue(object v)
        {
            switch (v)
            {
                case Guid _: return NpgsqlDbType.Uuid;
                case bool _: return NpgsqlDbType.Boolean;
                case byte _: case short _: return NpgsqlDbType.Smallint;
                case int _: return NpgsqlDbType.Integer;
                case long _: return NpgsqlDbType.Bigint;
                case decimal _: return NpgsqlDbType.Numeric;
                case double _: return NpgsqlDbType.Double;
                case float _: return NpgsqlDbType.Real;
                case DateTime _: return NpgsqlDbType.Timestamp;
                case DateTimeOffset _: return NpgsqlDbType.TimestampTz;
                case TimeSpan _: return NpgsqlDbType.Time;
                case byte[] _: return NpgsqlDbType.Bytea;
                default: return NpgsqlDbType.Text;
            }
        }

        /// <summary>A value made fit for binding as the given Npgsql type (the client's value may be of another CLR type).</summary>
        public static object ForBinding(object v, NpgsqlDbType t)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            var c = CultureInfo.InvariantCulture;
            switch (t)
            {
                case NpgsqlDbType.Uuid: return v is Guid ? v : Guid.Parse(v.ToString());
                case NpgsqlDbType.Boolean: return v is string s ? (s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase)) : System.Convert.ToBoolean(v, c);
                case NpgsqlDbType.Smallint: return System.Convert.ToInt16(v, c);
                case NpgsqlDbType.Integer: return System.Convert.ToInt32(v, c);
                case NpgsqlDbType.Bigint: return System.Convert.ToInt64(v, c);
                case NpgsqlDbType.Numeric: return System.Convert.ToDecimal(v, c);
                case NpgsqlDbType.Double: return System.Convert.ToDouble(v, c);
                case NpgsqlDbType.Real: return System.Convert.ToSingle(v, c);
                case NpgsqlDbType.Timestamp:
                    var d = v is DateTimeOffset o ? o.DateTime : System.Convert.ToDateTime(v, c);
                    return DateTime.SpecifyKind(d, DateTimeKind.Unspecified);
                case NpgsqlDbType.Date: return System.Convert.ToDateTime(v, c).Date;
                case NpgsqlDbType.Text: return v is byte[] || v is Guid ? v.ToString() : System.Convert.ToString(v, c);
                default: return v;
            }
        }

        /// <summary>A PostgreSQL result column type (as Npgsql names it, e.g. "numeric(19,4)") → the T-SQL type name and CLR type.</summary>
        public static (string, Type) FromPg(string pg)
        {
            int i = pg.IndexOf('(');
            var b = i < 0 ? pg : pg.Substring(0, i);
            switch (b)
            {
                case "boolean": return ("bit", typeof(bool));
                case "uuid": return ("uniqueidentifier", typeof(Guid));
                case "smallint": return ("smallint", typeof(short));
                case "integer": case "oid": return ("int", typeof(int));
                case "bigint": return ("bigint", typeof(long));
                // A decimal(19,4) column is stored just like money, so it comes back reported as
                // money rather than decimal, unlike SQL Server.
                case "numeric": return (pg.Replace(" ", "") == "numeric(19,4)" ? "money" : "decimal", typeof(decimal));
                case "double precision": return ("float", typeof(double));
                case "real": return ("real", typeof(float));
                // Columns declared datetime2 or datetimeoffset come back reported as datetime, and
                // a tinyint column as smallint, unlike SQL Server's reader.
                case "timestamp without time zone": case "timestamp with time zone": return ("datetime", typeof(DateTime));
                case "date": return ("date", typeof(DateTime));
                case "time without time zone": return ("time", typeof(TimeSpan));
                case "bytea": return ("varbinary", typeof(byte[]));
                case "character": return ("nchar", typeof(string));
                default: return ("nvarchar", typeof(string));
            }
        }

        /// <summary>A value read from PostgreSQL as the CLR type its column reports.</summary>
        public static object FromPgValue(object v, Type t)
        {
            if (v == null || v is DBNull) return null;
            if (v.GetType() == t) return v;
            switch (v)
            {
                case DateOnly d: return d.ToDateTime(TimeOnly.MinValue);
                case TimeOnly tm: return tm.ToTimeSpan();
                case DateTimeOffset o: return o.UtcDateTime;
                case uint u: return (int)u;
            }
            if (t == typeof(string)) return System.Convert.ToString(v, CultureInfo.InvariantCulture);
            return System.Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }
    }
}
