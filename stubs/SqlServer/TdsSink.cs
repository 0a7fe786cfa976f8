// stubs/SqlServer (the replacement for SQL Server that hands on to PostgreSQL): the answer to one
// request. What a batch or a procedure gives back becomes TDS tokens: COLMETADATA and ROWs for a
// result set, ERROR/INFO, and a DONE (DONEINPROC inside an RPC) after each statement, held back until
// the next token shows whether more follows (the MORE bit), and the closing DONE/DONEPROC.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SqlServer
{
    sealed class TdsSink : IResultSink
    {
        public const byte TokenColMetadata = 0x81, TokenRow = 0xD1, TokenError = 0xAA, TokenInfo = 0xAB, TokenEnvChange = 0xE3,
            TokenLoginAck = 0xAD, TokenReturnStatus = 0x79, TokenReturnValue = 0xAC,
            TokenDone = 0xFD, TokenDoneProc = 0xFE, TokenDoneInProc = 0xFF;
        public const int DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        const int CmdSelect = 0xC1;

        readonly TdsPackets packets;
        readonly TdsWriter w;
        readonly bool inProc;
        bool pending;
        int pendingStatus, pendingCmd;
        long pendingCount;

        /// <summary>Whether an error (severity above 10) was sent.</summary>
        public bool HadError;
        /// <summary>For the log: what the request ran.</summary>
        public string Statement;

        /// <param name="inProc">An RPC: statements end with DONEINPROC and the answer with DONEPROC.</param>
        /// <param name="writer">The answer so far, when one request holds several RPCs.</param>
        public TdsSink(TdsPackets packets, bool inProc, TdsWriter writer = null)
        {
            this.packets = packets;
            w = writer ?? new TdsWriter();
            this.inProc = inProc;
        }

        /// <summary>Where the connection writes tokens of its own (ENVCHANGE …); a held-back DONE stays held back.</summary>
        public TdsWriter Writer => w;

        public void Rows(IReadOnlyList<ResultColumn> columns, IEnumerable<object[]> rows)
        {
            // The rows are read first: a failure while reading them must come before any token of the
            // result set, and the values settle a decimal's scale and whether a text column needs max.
            var list = rows.ToList();
            var types = new TdsType[columns.Count];
            for (int i = 0; i < columns.Count; i++)
            {
                int c = i;
                types[i] = TdsType.ForColumn(columns[i], list.Select(r => c < r.Length ? r[c] : null));
            }
            // Written aside first, so that a value its column can't take ends as an error, not as half a result set.
            var set = new TdsWriter();
            try
            {
                set.Byte(TokenColMetadata);
                set.UInt16(columns.Count);
                for (int i = 0; i < columns.Count; i++)
                {
                    set.Int32(0);        // UserType
                    set.UInt16(0x0001);  // Flags: nullable
                    types[i].WriteTypeInfo(set);
                    set.BVarChar(columns[i].Name ?? "");
                }
                foreach (var row in list)
                {
                    set.Byte(TokenRow);
                    for (int i = 0; i < types.Length; i++)
                        types[i].WriteValue(set, i < row.Length ? row[i] : null);
                }
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException || e is InvalidOperationException || e is NotSupportedException)
            {
                Error(50000, "The result set could not be sent: " + e.Message);
                return;
            }
            FlushPending(true);
            w.Bytes(set.Buffer, 0, set.Length);
            if (w.Length > 4 * packets.PacketSize)
                packets.SendFull(w, TdsPackets.Reply);
            Pend(DoneCount, CmdSelect, list.Count);
        }

        public void Done(long rowCount)
        {
            FlushPending(true);
            Pend(rowCount >= 0 ? DoneCount : 0, 0, Math.Max(0, rowCount));
        }

        public void Error(int number, string message, byte severity = 16)
        {
            FlushPending(true);
            Message(w, severity > 10 ? TokenError : TokenInfo, number, message, severity);
            if (severity > 10)
            {
                HadError = true;
                Program.Log($"error {number}: {message}" + (Statement == null ? "" : "\n    in: " + Statement.Replace("\n", "\n        ")));
                Pend(DoneError, 0, 0);
            }
        }

        /// <summary>Writes an ERROR or INFO token.</summary>
        public static void Message(TdsWriter w, byte token, int number, string message, byte severity, byte state = 1)
        {
            w.Byte(token);
            w.UInt16(0);
            int start = w.Length;
            w.Int32(number);
            w.Byte(state);
            w.Byte(severity);
            w.UsVarChar(message ?? "");
            w.BVarChar("GALSANEX");
            w.BVarChar("");
            w.Int32(1);
            w.PatchLength16(start);
        }

        /// <summary>ENVCHANGE with text values (database 1, language 2, packet size 4).</summary>
        public static void EnvChange(TdsWriter w, byte type, string newValue, string oldValue)
        {
            w.Byte(TokenEnvChange);
            w.UInt16(0);
            int start = w.Length;
            w.Byte(type);
            w.BVarChar(newValue);
            w.BVarChar(oldValue);
            w.PatchLength16(start);
        }

        /// <summary>ENVCHANGE with binary values (collation 7, transactions 8/9/10).</summary>
        public static void EnvChange(TdsWriter w, byte type, byte[] newValue, byte[] oldValue)
        {
            w.Byte(TokenEnvChange);
            w.UInt16(0);
            int start = w.Length;
            w.Byte(type);
            w.Byte((byte)newValue.Length);
            w.Bytes(newValue);
            w.Byte((byte)oldValue.Length);
            w.Bytes(oldValue);
            w.PatchLength16(start);
        }

        public static void WriteDone(TdsWriter w, byte token, int status, int cmd, long count)
        {
            w.Byte(token);
            w.UInt16(status);
            w.UInt16(cmd);
            w.Int64(count);
        }

        void Pend(int status, int cmd, long count)
        {
            pending = true;
            pendingStatus = status;
            pendingCmd = cmd;
            pendingCount = count;
        }

        void FlushPending(bool more)
        {
            if (!pending)
                return;
            pending = false;
            WriteDone(w, inProc ? TokenDoneInProc : TokenDone, pendingStatus | (more ? DoneMore : 0), pendingCmd, pendingCount);
        }

        /// <summary>Ends a batch: the last DONE without MORE (a bare DONE if the batch gave nothing back).</summary>
        public void FinishBatch()
        {
            if (pending)
                FlushPending(false);
            else
                WriteDone(w, TokenDone, HadError ? DoneError : 0, 0, 0);
            packets.SendAll(w, TdsPackets.Reply);
        }

        /// <summary>Ends an RPC: the statements' DONEINPROC, RETURNSTATUS, each output parameter's RETURNVALUE, DONEPROC
        /// (with MORE when another RPC of the same request follows).</summary>
        public void FinishProc(int? returnStatus, IList<(int Ordinal, SqlParam Param, TdsType Type)> outputs, bool more)
        {
            FlushPending(true);
            if (returnStatus.HasValue)
            {
                w.Byte(TokenReturnStatus);
                w.Int32(returnStatus.Value);
            }
            foreach (var (ordinal, param, type) in outputs)
            {
                var t = type.ForReturn(param.Value);
                w.Byte(TokenReturnValue);
                w.UInt16(ordinal);
                w.BVarChar(param.Name);
                w.Byte(0x01);   // an output parameter
                w.Int32(0);     // UserType
                w.UInt16(0);    // Flags
                t.WriteTypeInfo(w);
                var value = new TdsWriter();
                try
                {
                    t.WriteValue(value, param.Value);
                }
                catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException || e is InvalidOperationException)
                {
                    Program.Log($"output parameter {param.Name} ({param.TypeName}) can't take {param.Value}: {e.Message}; sent as NULL");
                    value = new TdsWriter();
                    t.WriteValue(value, null);
                }
                w.Bytes(value.Buffer, 0, value.Length);
            }
            WriteDone(w, TokenDoneProc, (HadError ? DoneError : 0) | (more ? DoneMore : 0), 0, 0);
            if (!more)
                packets.SendAll(w, TdsPackets.Reply);
        }
    }
}
