// stubs/SqlServer: a working replacement for SQL Server, which can't be had here. It speaks TDS to
// Mono's SqlClient on 127.0.0.1, turns each T-SQL batch into PostgreSQL and hands it on to
// PostgreSQL (Npgsql), one PostgreSQL database for each database a connection string names.
// This file holds what the wire (Tds*.cs), the translation (Translator/Executor) and the
// procedures (Procedures*.cs) hand one another.
using System;
using System.Collections.Generic;
using Npgsql;

namespace SqlServer
{
    /// <summary>A parameter of an RPC request, or a variable of a batch: Name with its '@', the T-SQL
    /// type as the client declared it ("int", "nvarchar(4000)", "uniqueidentifier" …) and its value as
    /// a CLR value (null for NULL; int, long, short, byte, bool, decimal, double, float, DateTime,
    /// TimeSpan, Guid, string, byte[]). An output parameter's Value is set by whoever runs the call.</summary>
    public sealed class SqlParam
    {
        public string Name;
        public string TypeName;
        public object Value;
        public bool IsOutput;
    }

    /// <summary>A column of a result set: its name, the CLR type of its values (as above) and, where
    /// the T-SQL type is known, that type's name ("int", "nvarchar", "money", "bit" …).</summary>
    public sealed class ResultColumn
    {
        public string Name;
        public Type ClrType;
        public string TypeName;
    }

    /// <summary>Where a batch or a procedure sends what it gives back; the wire turns each into TDS tokens.</summary>
    public interface IResultSink
    {
        /// <summary>One result set (COLMETADATA, ROWs, then DONEINPROC with the row count).</summary>
        void Rows(IReadOnlyList<ResultColumn> columns, IEnumerable<object[]> rows);
        /// <summary>A statement that returned no rows; rowCount is the rows it touched, or -1 for none counted.</summary>
        void Done(long rowCount);
        /// <summary>A failed statement: an ERROR token (SqlException on the client) with this number and message.</summary>
        void Error(int number, string message, byte severity = 16);
    }

    /// <summary>One client connection: the database it is in and its PostgreSQL connection to it.</summary>
    public sealed class Session
    {
        /// <summary>The database (catalog) name as the client gave it, e.g. "jalmevo".</summary>
        public string Database;
        /// <summary>Open PostgreSQL connection to that database.</summary>
        public NpgsqlConnection Connection;
        /// <summary>The open transaction begun by a transaction-manager request or BEGIN TRAN, else null.</summary>
        public NpgsqlTransaction Transaction;
        /// <summary>Opens (making it on first use) the PostgreSQL database for a catalog; set by the server.</summary>
        public Func<string, NpgsqlConnection> Open;
    }
}
