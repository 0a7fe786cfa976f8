// stubs/SqlServer (the replacement for SQL Server that hands on to PostgreSQL): one client
// connection. It speaks TDS 7.4 as far as Mono's SqlClient uses it: PRELOGIN (no encryption),
// LOGIN7 with the SQL login, SQL batches, RPCs (sp_executesql and stored procedures), transaction
// manager requests and attention; the work goes to Executor and Procedures on the session's
// PostgreSQL connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using Npgsql;

namespace SqlServer
{
    /// <summary>
    /// Serves one client socket on its own thread. Run reads packets in order and closes the
    /// connection on anything that comes before PRELOGIN and LOGIN7. After login, batches, RPCs and
    /// transaction manager requests go through Prepare and Execute to Executor and Procedures on
    /// the session's PostgreSQL connection, and any change of database or transaction is reported
    /// back in ENVCHANGE tokens. Each transaction gets an 8-byte descriptor made from a counter and
    /// the spid. A promote registers that descriptor in the static promoted table, and a propagate
    /// with the descriptor lets another connection of the same database borrow the holder's
    /// PostgreSQL connection and transaction. When the holder ends its transaction, EndShared sends
    /// each joined connection back to its own connection.
    /// </summary>
    sealed class TdsConnection
    {
        /// <summary>
        /// Only this one name and password are accepted, and any other pair gets error 18456,
        /// whereas SQL Server checks the pair against its own logins.
        /// </summary>
        const string Login = "galsanex", Password = "galsanex";
        static readonly string[] ProcNames =
        {
            null, "sp_cursor", "sp_cursoropen", "sp_cursorprepare", "sp_cursorexecute", "sp_cursorprepexec", "sp_cursorunprepare",
            "sp_cursorfetch", "sp_cursoroption", "sp_cursorclose", "sp_executesql", "sp_prepare", "sp_execute", "sp_prepexec",
            "sp_prepexecrpc", "sp_unprepare",
        };

        readonly TcpClient client;
        readonly TdsPackets packets;
        readonly int spid;
        readonly Session session = new Session();
        string loginDatabase;
        long transactionId;
        byte[] descriptor = new byte[0];

        // A System.Transactions transaction that a second connection enlists in (while the first
        // holds it) is shared as MSDTC shares it: the holder's transaction is promoted (its token
        // names it) and the second connection, given the token, runs in that same PostgreSQL
        // transaction until the holder commits or rolls it back.
        static readonly Dictionary<long, TdsConnection> promoted = new Dictionary<long, TdsConnection>();
        readonly List<TdsConnection> joined = new List<TdsConnection>();
        TdsConnection holder;
        NpgsqlConnection ownConnection;
        bool sharedEnded;

        public TdsConnection(TcpClient client, int spid)
        {
            this.client = client;
            this.spid = spid;
            packets = new TdsPackets(client.GetStream(), spid);
            session.Open = Databases.Open;
        }

        public void Run()
        {
            try
            {
                bool loggedIn = false;
                while (packets.Read(out byte type, out byte status, out byte[] payload))
                {
                    if (!loggedIn && type != TdsPackets.PreLogin && type != TdsPackets.Login7)
                        break;
                    switch (type)
                    {
                        case TdsPackets.PreLogin:
                            PreLogin();
                            break;
                        case TdsPackets.Login7:
                            if (!(loggedIn = Login7(payload)))
                                return;
                            break;
                        case TdsPackets.SqlBatch:
                            Prepare(status);
                            Batch(payload);
                            break;
                        case TdsPackets.Rpc:
                            Prepare(status);
                            Rpc(payload);
                            break;
                        case TdsPackets.TransactionManager:
                            Prepare(status);
                            TransactionManager(payload);
                            break;
                        case TdsPackets.Attention:
                            // The reply is a DONE with the attention flag, sent at once. This
                            // thread reads a packet only after the request before it has finished,
                            // so nothing is cancelled here, unlike SQL Server, which stops the
                            // request under way.
                            var w = new TdsWriter();
                            TdsSink.WriteDone(w, TdsSink.TokenDone, TdsSink.DoneAttention, 0, 0);
                            packets.SendAll(w, TdsPackets.Reply);
                            break;
                        default:
                            Program.Log($"spid {spid}: request of type {type} not supported, connection closed");
                            return;
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (Exception e)
            {
                Program.Log($"spid {spid}: {e}");
            }
            finally
            {
                try
                {
                    if (holder != null)
                        Leave();
                    EndShared();
                    session.Transaction?.Dispose();
                    session.Connection?.Dispose();
                }
                catch (Exception)
                {
                }
                client.Close();
            }
        }

        void PreLogin()
        {
            // Options VERSION, ENCRYPTION, INSTOPT, MARS (token, offset, length), the terminator, then their data.
            var w = new TdsWriter();
            int offset = 4 * 5 + 1;
            foreach (var (token, length) in new[] { (0, 6), (1, 1), (2, 1), (4, 1) })
            {
                w.Byte((byte)token);
                w.Byte((byte)(offset >> 8));
                w.Byte((byte)offset);
                w.Byte(0);
                w.Byte((byte)length);
                offset += length;
            }
            w.Byte(0xFF);
            w.Bytes(new byte[] { 11, 0, 0x08, 0x34, 0, 0 });  // 11.0.2100
            w.Byte(0x02);  // encryption not supported: no TLS
            w.Byte(0x00);  // instance: OK
            w.Byte(0x00);  // no MARS
            packets.SendAll(w, TdsPackets.Reply);
        }

        bool Login7(byte[] p)
        {
            int requestedSize = BitConverter.ToInt32(p, 8);
            string user = LoginString(p, 40, false), password = LoginString(p, 44, true), database = LoginString(p, 68, false);
            var w = new TdsWriter();
            if (user != Login || password != Password)
            {
                Program.Log($"spid {spid}: login refused for '{user}'");
                TdsSink.Message(w, TdsSink.TokenError, 18456, $"Login failed for user '{user}'.", 14);
                TdsSink.WriteDone(w, TdsSink.TokenDone, TdsSink.DoneError, 0, 0);
                packets.SendAll(w, TdsPackets.Reply);
                return false;
            }
            if (string.IsNullOrEmpty(database))
                database = "master";
            try
            {
                session.Database = database;
                session.Connection = Databases.Open(database);
            }
            catch (Exception e)
            {
                Program.Log($"spid {spid}: database '{database}' can't be opened: {e.Message}");
                TdsSink.Message(w, TdsSink.TokenError, 4060, $"Cannot open database \"{database}\" requested by the login. The login failed. ({e.Message})", 11);
                TdsSink.WriteDone(w, TdsSink.TokenDone, TdsSink.DoneError, 0, 0);
                packets.SendAll(w, TdsPackets.Reply);
                return false;
            }
            loginDatabase = database;
            int size = Math.Clamp(requestedSize == 0 ? 4096 : requestedSize, 512, 32767);

            TdsSink.EnvChange(w, 1, database, "master");
            TdsSink.Message(w, TdsSink.TokenInfo, 5701, $"Changed database context to '{database}'.", 0, 2);
            TdsSink.EnvChange(w, 7, TdsType.DefaultCollation, new byte[0]);
            TdsSink.EnvChange(w, 2, "us_english", "");
            TdsSink.Message(w, TdsSink.TokenInfo, 5703, "Changed language setting to us_english.", 0, 1);
            w.Byte(TdsSink.TokenLoginAck);
            w.UInt16(0);
            int start = w.Length;
            w.Byte(1);                                         // interface: T-SQL
            w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });    // TDS 7.4
            w.BVarChar("Microsoft SQL Server");
            w.Bytes(new byte[] { 11, 0, 0x08, 0x34 });          // 11.0.2100
            w.PatchLength16(start);
            TdsSink.EnvChange(w, 4, size.ToString(), "4096");
            TdsSink.WriteDone(w, TdsSink.TokenDone, 0, 0, 0);
            packets.SendAll(w, TdsPackets.Reply);
            packets.PacketSize = size;
            return true;
        }

        /// <summary>A string of LOGIN7 by its offset/length pair at <paramref name="at"/>; a password is unscrambled.</summary>
        static string LoginString(byte[] p, int at, bool scrambled)
        {
            int offset = BitConverter.ToUInt16(p, at), chars = BitConverter.ToUInt16(p, at + 2);
            var b = new byte[chars * 2];
            Buffer.BlockCopy(p, offset, b, 0, b.Length);
            if (scrambled)
                for (int i = 0; i < b.Length; i++)
                {
                    int x = b[i] ^ 0xA5;
                    b[i] = (byte)((x << 4) | (x >> 4));
                }
            return Encoding.Unicode.GetString(b);
        }

        /// <summary>Before a request: a pooled connection handed to a new user is reset (its transaction
        /// rolled back, its database the login's again); a PostgreSQL connection that broke is opened anew.</summary>
        void Prepare(byte status)
        {
            // A reset here only rolls back the connection's own transaction and goes back to the
            // login database, while SQL Server's reset also clears other session state such as SET
            // options and temporary tables.
            if ((status & TdsPackets.StatusResetConnection) != 0)
            {
                // A connection that joined another's transaction stays in it: the client hands it on
                // only within that transaction until the transaction ends.
                if (session.Transaction != null && holder == null)
                {
                    try { session.Transaction.Rollback(); } catch (Exception) { }
                    session.Transaction = null;
                }
                if (session.Database != loginDatabase)
                {
                    session.Connection.Dispose();
                    session.Database = loginDatabase;
                    session.Connection = Databases.Open(loginDatabase);
                }
            }
            if (session.Connection.FullState.HasFlag(System.Data.ConnectionState.Broken) || session.Connection.State == System.Data.ConnectionState.Closed)
            {
                session.Connection.Dispose();
                session.Transaction = null;
                session.Connection = Databases.Open(session.Database);
            }
        }

        void Batch(byte[] payload)
        {
            var r = new TdsReader(payload);
            r.SkipAllHeaders();
            string sql = Encoding.Unicode.GetString(payload, r.Position, payload.Length - r.Position);
            var sink = new TdsSink(packets, false) { Statement = sql };
            Execute(sink, () => Executor.Run(session, sql, Array.Empty<SqlParam>(), sink));
            sink.FinishBatch();
        }

        /// <summary>Runs a batch or a procedure; what it leaves unhandled reaches the client as an error.
        /// A change of database or transaction it made is told to the client (ENVCHANGE).</summary>
        void Execute(TdsSink sink, Action run)
        {
            TellSharedEnded(sink.Writer);
            string database = session.Database;
            var transaction = session.Transaction;
            try
            {
                lock (session.Connection)
                    run();
            }
            catch (Exception e)
            {
                // Any failure of the batch or procedure reaches the client as error 50000 with
                // PostgreSQL's message text, not with the number SQL Server would give for that
                // error.
                sink.Error(50000, e is PostgresException pg ? pg.MessageText : e.Message);
                if (!(e is PostgresException) && !(e is NpgsqlException))
                    Program.Log($"spid {spid}: {e}");
            }
            if (session.Database != database)
            {
                TdsSink.EnvChange(sink.Writer, 1, session.Database, database);
                TdsSink.Message(sink.Writer, TdsSink.TokenInfo, 5701, $"Changed database context to '{session.Database}'.", 0, 1);
            }
            if (session.Transaction != transaction)
            {
                if (transaction != null)
                    EndTransaction(sink.Writer, 9);
                if (session.Transaction != null)
                    BeginTransaction(sink.Writer);
            }
        }

        void Rpc(byte[] payload)
        {
            var r = new TdsReader(payload);
            r.SkipAllHeaders();
            var answer = new TdsWriter();
            while (!r.AtEnd)
            {
                int nameLength = r.UInt16();
                string name;
                if (nameLength == 0xFFFF)
                {
                    int id = r.UInt16();
                    name = id < ProcNames.Length ? ProcNames[id] : "procedure " + id;
                }
                else
                    name = r.Unicode(nameLength);
                r.UInt16();  // option flags
                var parameters = new List<(SqlParam Param, TdsType Type)>();
                try
                {
                    while (!r.AtEnd && r.Peek() != 0x80 && r.Peek() != 0xFE && r.Peek() != 0xFF)
                    {
                        string paramName = r.BVarChar();
                        byte status = r.Byte();
                        var type = TdsType.Read(r);
                        object value = type.ReadValue(r);
                        parameters.Add((new SqlParam { Name = paramName, TypeName = type.Name, Value = value, IsOutput = (status & 0x01) != 0 }, type));
                    }
                }
                catch (NotSupportedException e)
                {
                    // A parameter of a kind this doesn't read (table-valued, CLR type …): the rest of the request can't be read either.
                    var sink = new TdsSink(packets, true, answer) { Statement = name };
                    sink.Error(50000, e.Message);
                    sink.FinishProc(null, new List<(int, SqlParam, TdsType)>(), false);
                    return;
                }
                if (!r.AtEnd)
                    r.Byte();
                RunProcedure(name, parameters, answer, !r.AtEnd);
            }
        }

        void RunProcedure(string name, List<(SqlParam Param, TdsType Type)> parameters, TdsWriter answer, bool more)
        {
            var sink = new TdsSink(packets, true, answer) { Statement = name };
            int? returnStatus = null;
            int first = 0;
            string bare = name.Split('.').Last().Trim('[', ']');
            if (string.Equals(bare, "sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                string sql = parameters.Count > 0 ? parameters[0].Param.Value as string : null;
                string declaration = parameters.Count > 1 ? parameters[1].Param.Value as string : null;
                first = Math.Min(2, parameters.Count);
                var args = parameters.Skip(first).Select(p => p.Param).ToList();
                NameFromDeclaration(args, declaration);
                sink.Statement = sql + (declaration == null ? "" : "\n-- " + declaration);
                Execute(sink, () => Executor.Run(session, sql ?? "", args, sink));
                returnStatus = sink.HadError ? 1 : 0;
            }
            else
            {
                var args = parameters.Select(p => p.Param).ToList();
                bool found = false;
                int value = 0;
                Execute(sink, () => found = Procedures.TryRun(session, name, args, sink, out value));
                if (found)
                    returnStatus = value;
                else if (!sink.HadError)
                    sink.Error(2812, $"Could not find stored procedure '{name}'.");
            }
            var outputs = new List<(int, SqlParam, TdsType)>();
            for (int i = first; i < parameters.Count; i++)
                if (parameters[i].Param.IsOutput)
                    outputs.Add((i, parameters[i].Param, parameters[i].Type));
            sink.FinishProc(returnStatus, outputs, more);
        }

        /// <summary>sp_executesql takes its arguments by position too: one sent without a name gets the name
        /// its place has in the declaration ("@a int, @b nvarchar(10) output").</summary>
        static void NameFromDeclaration(List<SqlParam> args, string declaration)
        {
            if (declaration == null || args.All(a => !string.IsNullOrEmpty(a.Name)))
                return;
            var names = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i <= declaration.Length; i++)
            {
                if (i == declaration.Length || declaration[i] == ',' && depth == 0)
                {
                    string part = declaration.Substring(start, i - start).Trim();
                    int space = part.IndexOfAny(new[] { ' ', '\t', '\r', '\n' });
                    names.Add(space < 0 ? part : part.Substring(0, space));
                    start = i + 1;
                }
                else if (declaration[i] == '(')
                    depth++;
                else if (declaration[i] == ')')
                    depth--;
            }
            for (int i = 0; i < args.Count && i < names.Count; i++)
                if (string.IsNullOrEmpty(args[i].Name))
                    args[i].Name = names[i];
        }

        void TransactionManager(byte[] payload)
        {
            var r = new TdsReader(payload);
            r.SkipAllHeaders();
            int request = r.UInt16();
            var sink = new TdsSink(packets, false) { Statement = "transaction request " + request };
            var w = sink.Writer;
            TellSharedEnded(w);
            try
            {
                switch (request)
                {
                    case 0:  // the DTC's address, which a connection asks before it joins another's transaction
                        sink.Rows(new[] { new ResultColumn { Name = "address", ClrType = typeof(byte[]), TypeName = "varbinary" } },
                                  new[] { new object[] { Encoding.ASCII.GetBytes("127.0.0.1") } });
                        break;
                    case 1:  // propagate: join the transaction that the token (from a promote) names; no token: leave it
                        byte[] token = r.Bytes(r.UInt16());
                        if (token.Length > 0)
                            Join(token, w);
                        else
                        {
                            if (holder != null)
                                Leave();
                            TellSharedEnded(w);
                        }
                        break;
                    case 6:  // promote: the token that names this connection's transaction
                        if (session.Transaction == null || holder != null)
                            sink.Error(50000, "There is no transaction of this connection's own to promote.");
                        else
                        {
                            lock (promoted)
                                promoted[BitConverter.ToInt64(descriptor, 0)] = this;
                            // ENVCHANGE 15, its token length as SqlClient counts it: without the type byte.
                            w.Byte(TdsSink.TokenEnvChange);
                            w.UInt16(4 + descriptor.Length + 1);
                            w.Byte(15);
                            w.Int32(descriptor.Length);
                            w.Bytes(descriptor);
                            w.Byte(0);
                        }
                        break;
                    case 5:  // begin
                        r.Byte();
                        r.BVarChar();
                        if (session.Transaction != null)
                            sink.Error(50000, "A transaction is already open on this connection.");
                        else
                        {
                            session.Transaction = session.Connection.BeginTransaction();
                            BeginTransaction(w);
                        }
                        break;
                    case 7:  // commit
                    case 8:  // rollback
                        r.BVarChar();
                        int flags = r.AtEnd ? 0 : r.Byte();
                        if (holder != null)
                        {
                            // A connection that joined another's transaction ends only its part in it.
                            Leave();
                            sharedEnded = false;
                            EndTransaction(w, (byte)(request == 7 ? 9 : 10));
                        }
                        else if (session.Transaction == null)
                            sink.Error(request == 7 ? 3902 : 3903, $"The {(request == 7 ? "COMMIT" : "ROLLBACK")} TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                        else
                        {
                            var transaction = session.Transaction;
                            session.Transaction = null;
                            EndShared();
                            try
                            {
                                if (request == 7)
                                    transaction.Commit();
                                else
                                    transaction.Rollback();
                            }
                            finally
                            {
                                transaction.Dispose();
                                EndTransaction(w, (byte)(request == 7 ? 9 : 10));
                            }
                        }
                        if ((flags & 0x01) != 0 && session.Transaction == null)
                        {
                            session.Transaction = session.Connection.BeginTransaction();
                            BeginTransaction(w);
                        }
                        break;
                    case 9:  // save
                        string savepoint = r.BVarChar();
                        if (session.Transaction == null)
                            sink.Error(628, "Cannot issue SAVE TRANSACTION when there is no active transaction.");
                        else
                            session.Transaction.Save(savepoint);
                        break;
                    default:
                        sink.Error(50000, $"Transaction manager request {request} is not supported.");
                        break;
                }
            }
            catch (Exception e) when (e is NpgsqlException || e is InvalidOperationException)
            {
                sink.Error(50000, e is PostgresException pg ? pg.MessageText : e.Message);
            }
            sink.FinishBatch();
        }

        /// <summary>Propagate: this connection runs in the transaction of the connection that promoted it
        /// (ENVCHANGE 11 with its descriptor). A token of another database's transaction, which one
        /// PostgreSQL transaction can't span, leaves this connection on its own.</summary>
        void Join(byte[] token, TdsWriter w)
        {
            TdsConnection other = null;
            if (token.Length == 8)
                lock (promoted)
                    promoted.TryGetValue(BitConverter.ToInt64(token, 0), out other);
            if (other == null || other.session.Transaction == null)
                throw new InvalidOperationException("The transaction to join has ended or is unknown.");
            if (holder != null || session.Transaction != null)
                throw new InvalidOperationException("This connection is in a transaction already.");
            // In SQL Server a transaction promoted to a distributed one can span databases, but
            // one PostgreSQL transaction can't. So here the joining connection goes on outside the
            // transaction: the client gets no error and no ENVCHANGE 11, and the case is only
            // logged.
            if (other.session.Database != session.Database)
            {
                Program.Log($"spid {spid}: joins no transaction of database {other.session.Database} from {session.Database}; it runs on its own");
                return;
            }
            lock (other.joined)
            {
                other.joined.Add(this);
                holder = other;
                ownConnection = session.Connection;
                session.Connection = other.session.Connection;
                session.Transaction = other.session.Transaction;
                descriptor = other.descriptor;
            }
            TdsSink.EnvChange(w, 11, descriptor, new byte[0]);
        }

        /// <summary>This connection leaves the transaction it joined, back on its own PostgreSQL connection.</summary>
        void Leave()
        {
            var other = holder;
            lock (other.joined)
            {
                other.joined.Remove(this);
                holder = null;
                session.Connection = ownConnection;
                session.Transaction = null;
                ownConnection = null;
                sharedEnded = true;
            }
        }

        /// <summary>The holder's transaction ended: the connections that joined it leave it.</summary>
        void EndShared()
        {
            if (descriptor.Length == 8)
                lock (promoted)
                    promoted.Remove(BitConverter.ToInt64(descriptor, 0));
            foreach (var j in joined.ToArray())
                j.Leave();
        }

        /// <summary>A connection whose joined transaction ended is told so with its next answer (ENVCHANGE 17).</summary>
        void TellSharedEnded(TdsWriter w)
        {
            if (!sharedEnded)
                return;
            sharedEnded = false;
            TdsSink.EnvChange(w, 17, new byte[0], descriptor);
            descriptor = new byte[0];
        }

        /// <summary>ENVCHANGE 8: a transaction began, with the descriptor the client sends back in ALL_HEADERS.</summary>
        void BeginTransaction(TdsWriter w)
        {
            descriptor = BitConverter.GetBytes(++transactionId | ((long)spid << 32));
            TdsSink.EnvChange(w, 8, descriptor, new byte[0]);
        }

        /// <summary>ENVCHANGE 9 (committed) or 10 (rolled back), with the descriptor of the transaction that ended.</summary>
        void EndTransaction(TdsWriter w, byte type)
        {
            TdsSink.EnvChange(w, type, new byte[0], descriptor);
            descriptor = new byte[0];
        }
    }
}
