// Stand-in for SQL Server, which these machines lack: a server on 127.0.0.1 that speaks the part
// of the TDS protocol (version 7.4) that System.Data.SqlClient uses, and hands every statement to
// SQLite. It turns the T-SQL that GramlocTester sends into SQLite's dialect, and compares text as
// a Japanese server's default collation (Japanese_CI_AS) does. Any user and password are accepted.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: SqlServer PORT DATABASE-FILE");
                return 2;
            }
            string connectionString = new SqliteConnectionStringBuilder { DataSource = args[1], Pooling = false }.ToString();
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new Session(client, connectionString).Run()) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>Builds a token stream, little-endian as TDS writes it.</summary>
    class TokenWriter
    {
        public readonly MemoryStream Stream = new MemoryStream();
        public void Byte(int b) { Stream.WriteByte((byte)b); }
        public void Bytes(byte[] b) { Stream.Write(b, 0, b.Length); }
        public void UShort(int v) { Bytes(BitConverter.GetBytes((ushort)v)); }
        public void Int(int v) { Bytes(BitConverter.GetBytes(v)); }
        public void Long(long v) { Bytes(BitConverter.GetBytes(v)); }
        public void BVarChar(string s) { Byte(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        public const int More = 0x01, Error = 0x02, Count = 0x10, Attention = 0x20;
        public void Done(int token, int status, long count)
        {
            Byte(token); UShort(status); UShort(0); Long(count);
        }
        public void EnvChange(int type, byte[] newValue, byte[] oldValue)
        {
            Byte(0xE3); UShort(1 + newValue.Length + oldValue.Length); Byte(type); Bytes(newValue); Bytes(oldValue);
        }
        public static byte[] BVarCharBytes(string s)
        {
            return new[] { (byte)s.Length }.Concat(Encoding.Unicode.GetBytes(s)).ToArray();
        }
    }

    /// <summary>Reads a request's payload.</summary>
    class PayloadReader
    {
        readonly byte[] data;
        int pos;
        public PayloadReader(byte[] data, int pos) { this.data = data; this.pos = pos; }
        public bool More { get { return pos < data.Length; } }
        public int Byte() { return data[pos++]; }
        public int UShort() { pos += 2; return BitConverter.ToUInt16(data, pos - 2); }
        public int Int() { pos += 4; return BitConverter.ToInt32(data, pos - 4); }
        public long Long() { pos += 8; return BitConverter.ToInt64(data, pos - 8); }
        public void Skip(int n) { pos += n; }
        public string Text(int bytes) { pos += bytes; return Encoding.Unicode.GetString(data, pos - bytes, bytes); }

        /// <summary>A parameter's TYPE_INFO and value: int (INTN) or nvarchar, nvarchar(max) in PLP chunks.</summary>
        public object TypedValue()
        {
            int type = Byte();
            if (type == 0x26)
            {
                Byte();
                switch (Byte())
                {
                    case 0: return null;
                    case 1: return (long)Byte();
                    case 2: return (long)(short)UShort();
                    case 4: return (long)Int();
                    default: return Long();
                }
            }
            if (type != 0xE7 && type != 0xEF) { throw new NotSupportedException("parameter type 0x" + type.ToString("X2") + " is not supported"); }
            int max = UShort();
            Skip(5);
            if (max != 0xFFFF)
            {
                int length = UShort();
                return length == 0xFFFF ? null : Text(length);
            }
            if (Long() == -1) { return null; }
            StringBuilder sb = new StringBuilder();
            for (int chunk = Int(); chunk > 0; chunk = Int()) { sb.Append(Text(chunk)); }
            return sb.ToString();
        }
    }

    class Session
    {
        /// <summary>Japanese_CI_AS: LCID 0x411, ignoring case, kana and width.</summary>
        static readonly byte[] Collation = { 0x11, 0x04, 0xD0, 0x00, 0x00 };
        const string ServerName = "localhost";

        static readonly Regex SetOption = new Regex(@"^SET\s+\w+\s+(ON|OFF)$", RegexOptions.IgnoreCase);
        static readonly Regex SpaceUsed = new Regex(@"^EXEC(UTE)?\s+sp_spaceused\s+(N?'(?<name>[^']*)'|(?<param>@\w+))$", RegexOptions.IgnoreCase);
        static readonly Regex CreateTable = new Regex(@"^CREATE\s+TABLE\b", RegexOptions.IgnoreCase);
        static readonly Regex Identity = new Regex(@"\[int\]\s*IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)", RegexOptions.IgnoreCase);
        static readonly Regex PrimaryKeyConstraint = new Regex(@",\s*CONSTRAINT\s+\[[^\]]*\]\s+PRIMARY\s+KEY\s*\([^()]*\)", RegexOptions.IgnoreCase);
        static readonly Regex StorageOptions = new Regex(@"\s*WITH\s*\([^()]*\)|\b(TEXTIMAGE_)?ON\s*\[PRIMARY\]|\b(NON)?CLUSTERED\b", RegexOptions.IgnoreCase);
        static readonly Regex TextType = new Regex(@"\[(n?(var)?char|n?text)\](\s*\(\s*\w+\s*\))?", RegexOptions.IgnoreCase);
        static readonly Regex SysView = new Regex(@"\bSys\.(Tables|Columns)\b", RegexOptions.IgnoreCase);
        static readonly Regex ScopeIdentity = new Regex(@"\bSCOPE_IDENTITY\s*\(\s*\)", RegexOptions.IgnoreCase);

        /// <summary>Full-width katakana for the half-width ones from U+FF66 to U+FF9F.</summary>
        const string HalfWidthKana = "ヲァィゥェォャュョッーアイウエオカキクケコサシスセソタチツテトナニヌネノハヒフヘホマミムメモヤユヨラリルレロワン゛゜";

        readonly TcpClient client;
        readonly NetworkStream stream;
        readonly SqliteConnection db;
        int packetSize = 4096;
        byte packetId;
        long transactionId;
        bool inTransaction;

        public Session(TcpClient client, string connectionString)
        {
            this.client = client;
            stream = client.GetStream();
            db = new SqliteConnection(connectionString);
        }

        public void Run()
        {
            try
            {
                using (client)
                using (db)
                {
                    db.Open();
                    db.CreateCollation("JCI", (x, y) => string.CompareOrdinal(Fold(x).TrimEnd(' '), Fold(y).TrimEnd(' ')));
                    db.CreateFunction("like", (object pattern, object value) =>
                        pattern is string && value != null && !(value is DBNull) ? Like((string)pattern, Convert.ToString(value, CultureInfo.InvariantCulture)) : (bool?)null);
                    // object_id returns the name it is given, whereas SQL Server returns an
                    // integer object ID. The sys_tables and sys_columns views use the same name as
                    // object_id, so joins between them still match.
                    db.CreateFunction("object_id", (string name) => name);
                    Exec(@"PRAGMA journal_mode=WAL; PRAGMA busy_timeout=30000;
                        CREATE TEMP VIEW sys_tables AS SELECT name, name AS object_id FROM main.sqlite_master
                            WHERE type='table' AND substr(name,1,7)<>'sqlite_';
                        CREATE TEMP VIEW sys_columns AS SELECT t.name AS object_id, c.name AS name
                            FROM main.sqlite_master AS t JOIN pragma_table_info(t.name,'main') AS c WHERE t.type='table';");
                    byte type, status;
                    byte[] data;
                    while (ReadMessage(out type, out status, out data))
                    {
                        if ((status & 0x08) != 0 && inTransaction) { EndTransaction("ROLLBACK"); }
                        Handle(type, data);
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (Exception e) { Console.Error.WriteLine("session ended: " + e.Message); }
        }

        void Exec(string sql)
        {
            using (SqliteCommand cmd = db.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        bool ReadMessage(out byte type, out byte status, out byte[] data)
        {
            MemoryStream body = new MemoryStream();
            byte[] header = new byte[8];
            type = status = 0;
            data = null;
            do
            {
                if (!ReadFully(header)) { return false; }
                if (body.Length == 0) { type = header[0]; }
                status |= header[1];
                byte[] payload = new byte[(header[2] << 8 | header[3]) - 8];
                if (!ReadFully(payload)) { return false; }
                body.Write(payload, 0, payload.Length);
            } while ((header[1] & 0x01) == 0);
            data = body.ToArray();
            return true;
        }

        bool ReadFully(byte[] buffer)
        {
            for (int read = 0, n; read < buffer.Length; read += n)
            {
                if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0) { return false; }
            }
            return true;
        }

        void Send(TokenWriter w)
        {
            byte[] tokens = w.Stream.ToArray();
            int offset = 0;
            do
            {
                int size = Math.Min(packetSize - 8, tokens.Length - offset);
                bool last = offset + size == tokens.Length;
                byte[] packet = new byte[size + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)(packet.Length >> 8);
                packet[3] = (byte)packet.Length;
                packet[5] = 0x33;
                packet[6] = ++packetId;
                Array.Copy(tokens, offset, packet, 8, size);
                stream.Write(packet, 0, packet.Length);
                offset += size;
            } while (offset < tokens.Length);
        }

        void Handle(byte type, byte[] data)
        {
            TokenWriter w = new TokenWriter();
            switch (type)
            {
                case 0x12: // PRELOGIN: version, encryption not supported, no instance, no MARS.
                    w.Bytes(new byte[] { 0x00, 0, 21, 0, 6, 0x01, 0, 27, 0, 1, 0x02, 0, 28, 0, 1, 0x04, 0, 29, 0, 1, 0xFF,
                        15, 0, 0x07, 0xD0, 0, 0, 0x02, 0x00, 0x00 });
                    break;
                case 0x10: // LOGIN7
                    int requested = BitConverter.ToInt32(data, 8);
                    // The database is always reported as master, whatever the login asked for,
                    // whereas SQL Server switches to the requested initial catalog. All tables
                    // live in the one SQLite file.
                    w.EnvChange(1, TokenWriter.BVarCharBytes("master"), TokenWriter.BVarCharBytes("master"));
                    w.EnvChange(7, new byte[] { 5 }.Concat(Collation).ToArray(), new byte[] { 0 });
                    string program = "SQLite TDS stand-in";
                    w.Byte(0xAD); w.UShort(10 + program.Length * 2); w.Byte(1);
                    w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); w.BVarChar(program); w.Bytes(new byte[] { 15, 0, 0, 0 });
                    int size = Math.Max(512, Math.Min(32767, requested));
                    w.EnvChange(4, TokenWriter.BVarCharBytes(size.ToString()), TokenWriter.BVarCharBytes(packetSize.ToString()));
                    w.Done(0xFD, 0, 0);
                    Send(w);
                    packetSize = size;
                    return;
                case 0x01: // SQL batch
                    int headers = BitConverter.ToInt32(data, 0);
                    Execute(w, Encoding.Unicode.GetString(data, headers, data.Length - headers), new Dictionary<string, object>(), false);
                    break;
                case 0x03: // RPC
                    Rpc(w, data);
                    break;
                case 0x0E: // transaction manager request
                    Transaction(w, data);
                    break;
                case 0x06: // attention
                    w.Done(0xFD, TokenWriter.Attention, 0);
                    break;
                default:
                    Error(w, "TDS message type 0x" + type.ToString("X2") + " is not supported");
                    w.Done(0xFD, TokenWriter.Error, 0);
                    break;
            }
            Send(w);
        }

        /// <summary>sp_executesql: the statement, its declarations, then the values.</summary>
        void Rpc(TokenWriter w, byte[] data)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            string statement = null;
            try
            {
                PayloadReader r = new PayloadReader(data, BitConverter.ToInt32(data, 0));
                int nameLength = r.UShort();
                string proc = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "") : r.Text(nameLength * 2);
                // Only sp_executesql is accepted, either by name or by its procedure ID. SQL
                // Server runs any stored procedure through RPC.
                if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) { throw new NotSupportedException("procedure '" + proc + "' is not supported"); }
                r.UShort();
                for (int i = 0; r.More; i++)
                {
                    string name = r.Text(r.Byte() * 2);
                    r.Byte();
                    object value = r.TypedValue();
                    if (i == 0) { statement = (string)value; }
                    else if (i > 1) { parameters[name] = value; }
                }
            }
            catch (Exception e)
            {
                Error(w, e.Message);
                w.Done(0xFE, TokenWriter.Error, 0);
                return;
            }
            Execute(w, statement, parameters, true);
        }

        void Transaction(TokenWriter w, byte[] data)
        {
            int request = BitConverter.ToUInt16(data, BitConverter.ToInt32(data, 0));
            try
            {
                if (request == 5)
                {
                    Exec("BEGIN IMMEDIATE");
                    inTransaction = true;
                    w.EnvChange(8, new byte[] { 8 }.Concat(BitConverter.GetBytes(++transactionId)).ToArray(), new byte[] { 0 });
                }
                else if (request == 7 || request == 8)
                {
                    EndTransaction(request == 7 ? "COMMIT" : "ROLLBACK");
                    w.EnvChange(request == 7 ? 9 : 10, new byte[] { 0 }, new byte[] { 8 }.Concat(BitConverter.GetBytes(transactionId)).ToArray());
                }
                else
                {
                    // Only begin, commit and rollback are handled. Other transaction manager
                    // requests that SQL Server accepts end in an error here.
                    throw new NotSupportedException("transaction request " + request + " is not supported");
                }
                w.Done(0xFD, 0, 0);
            }
            catch (Exception e)
            {
                Error(w, e.Message);
                w.Done(0xFD, TokenWriter.Error, 0);
            }
        }

        void EndTransaction(string sql)
        {
            inTransaction = false;
            if (SQLitePCL.raw.sqlite3_get_autocommit(db.Handle) == 0) { Exec(sql); }
        }

        /// <summary>Runs each statement of a batch in turn; the first error ends the batch.</summary>
        void Execute(TokenWriter w, string sql, Dictionary<string, object> parameters, bool rpc)
        {
            bool failed = false;
            foreach (string statement in Split(sql))
            {
                try
                {
                    Statement(w, statement, parameters, rpc ? 0xFF : 0xFD);
                }
                catch (Exception e)
                {
                    Error(w, e.Message);
                    failed = true;
                    break;
                }
            }
            if (rpc) { w.Byte(0x79); w.Int(failed ? -6 : 0); }
            w.Done(rpc ? 0xFE : 0xFD, failed ? TokenWriter.Error : 0, 0);
        }

        /// <summary>Splits a batch at the semicolons that stand outside quotes and brackets.</summary>
        static IEnumerable<string> Split(string sql)
        {
            char close = '\0';
            int start = 0;
            for (int i = 0; i <= sql.Length; i++)
            {
                char c = i < sql.Length ? sql[i] : ';';
                if (close != '\0') { if (c == close) { close = '\0'; } }
                else if (c == '\'') { close = '\''; }
                else if (c == '"') { close = '"'; }
                else if (c == '[') { close = ']'; }
                else if (c == ';')
                {
                    string statement = sql.Substring(start, i - start).Trim();
                    if (statement.Length > 0) { yield return statement; }
                    start = i + 1;
                }
            }
        }

        void Statement(TokenWriter w, string statement, Dictionary<string, object> parameters, int doneToken)
        {
            // SET options are acknowledged but have no effect, unlike on SQL Server.
            if (SetOption.IsMatch(statement))
            {
                w.Done(doneToken, TokenWriter.More, 0);
                return;
            }
            Match spaceUsed = SpaceUsed.Match(statement);
            if (spaceUsed.Success)
            {
                object name = spaceUsed.Groups["param"].Success ? parameters[spaceUsed.Groups["param"].Value] : spaceUsed.Groups["name"].Value;
                List<object[]> found = Query("SELECT name FROM sys_tables WHERE name=@name COLLATE NOCASE", new Dictionary<string, object> { { "@name", name } }, out _, out _);
                if (found.Count == 0) { throw new Exception("The object '" + name + "' does not exist in database 'master' or is invalid for this operation."); }
                string table = "\"" + ((string)found[0][0]).Replace("\"", "\"\"") + "\"";
                // Here sp_spaceused returns only the name and the row count, while SQL Server also
                // returns the reserved, data, index_size and unused sizes.
                Result(w, "SELECT @name AS name, CAST(COUNT(*) AS TEXT) AS rows FROM " + table, new Dictionary<string, object> { { "@name", found[0][0] } }, doneToken);
                return;
            }
            string sql = SysView.Replace(ScopeIdentity.Replace(statement, "last_insert_rowid()"), "sys_$1");
            if (CreateTable.IsMatch(sql))
            {
                sql = TextType.Replace(StorageOptions.Replace(sql, ""), "$1$3 COLLATE JCI");
                if (Identity.IsMatch(sql))
                {
                    sql = PrimaryKeyConstraint.Replace(Identity.Replace(sql, "INTEGER PRIMARY KEY AUTOINCREMENT"), "");
                }
            }
            Result(w, sql, parameters, doneToken);
        }

        List<object[]> Query(string sql, Dictionary<string, object> parameters, out string[] names, out int affected)
        {
            using (SqliteCommand cmd = db.CreateCommand())
            {
                cmd.CommandText = sql;
                foreach (KeyValuePair<string, object> p in parameters) { cmd.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value); }
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    names = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray();
                    List<object[]> rows = new List<object[]>();
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                    affected = reader.RecordsAffected;
                    return rows;
                }
            }
        }

        /// <summary>Runs one statement and writes its rows: integers as int (bigint when too
        /// large for int), everything else as nvarchar(max).</summary>
        void Result(TokenWriter w, string sql, Dictionary<string, object> parameters, int doneToken)
        {
            string[] names;
            int affected;
            List<object[]> rows = Query(sql, parameters, out names, out affected);
            if (names.Length == 0)
            {
                w.Done(doneToken, TokenWriter.More | TokenWriter.Count, affected);
                return;
            }
            int[] sizes = new int[names.Length];
            for (int c = 0; c < names.Length; c++)
            {
                IEnumerable<object> values = rows.Select(row => row[c]).Where(v => !(v is DBNull));
                // Each column's type is chosen from its values rather than from a declared type,
                // as SQL Server reports it. A column with no values, or with any non-integer
                // value, is sent as nvarchar(max). A column of integers is sent as int, or as
                // bigint when any value lies outside the int range.
                sizes[c] = !values.Any() || values.Any(v => !(v is long)) ? 0 : values.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? 4 : 8;
            }
            w.Byte(0x81);
            w.UShort(names.Length);
            for (int c = 0; c < names.Length; c++)
            {
                w.Int(0);
                w.UShort(0x0001);
                if (sizes[c] > 0) { w.Byte(0x26); w.Byte(sizes[c]); }
                else { w.Byte(0xE7); w.UShort(0xFFFF); w.Bytes(Collation); }
                w.BVarChar(names[c]);
            }
            foreach (object[] row in rows)
            {
                w.Byte(0xD1);
                for (int c = 0; c < names.Length; c++)
                {
                    if (sizes[c] > 0)
                    {
                        if (row[c] is DBNull) { w.Byte(0); }
                        else if (sizes[c] == 4) { w.Byte(4); w.Int((int)(long)row[c]); }
                        else { w.Byte(8); w.Long((long)row[c]); }
                    }
                    else if (row[c] is DBNull)
                    {
                        w.Long(-1);
                    }
                    else
                    {
                        byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(row[c], CultureInfo.InvariantCulture));
                        w.Long(text.Length);
                        if (text.Length > 0) { w.Int(text.Length); w.Bytes(text); }
                        w.Int(0);
                    }
                }
            }
            w.Done(doneToken, TokenWriter.More | TokenWriter.Count, rows.Count);
        }

        static void Error(TokenWriter w, string message)
        {
            if (message.Length > 4000) { message = message.Substring(0, 4000); }
            w.Byte(0xAA);
            w.UShort(4 + 1 + 1 + 2 + message.Length * 2 + 1 + ServerName.Length * 2 + 1 + 4);
            w.Int(50000);
            w.Byte(1);
            w.Byte(16);
            w.UShort(message.Length);
            w.Bytes(Encoding.Unicode.GetBytes(message));
            w.BVarChar(ServerName);
            w.BVarChar("");
            w.Int(1);
        }

        /// <summary>The form in which Japanese_CI_AS compares text: half-width, katakana, lower case.</summary>
        static string Fold(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char ch in s)
            {
                char c = ch;
                if (c >= '\uFF01' && c <= '\uFF5E') { c = (char)(c - 0xFEE0); }
                else if (c == '\u3000') { c = ' '; }
                else if (c >= '\uFF66' && c <= '\uFF9F') { c = HalfWidthKana[c - 0xFF66]; }
                if (c >= '\u3041' && c <= '\u3096') { c = (char)(c + 0x60); }
                sb.Append(char.ToLowerInvariant(c));
            }
            return sb.ToString();
        }

        /// <summary>T-SQL's LIKE: % any run, _ one character, [..] a set or range, [^..] its complement.</summary>
        static bool Like(string pattern, string value)
        {
            StringBuilder regex = new StringBuilder("^");
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                int close = c == '[' && i + 2 <= pattern.Length ? pattern.IndexOf(']', i + 2) : -1;
                if (c == '%') { regex.Append(".*"); }
                else if (c == '_') { regex.Append('.'); }
                else if (close > 0)
                {
                    string set = pattern.Substring(i + 1, close - i - 1);
                    bool negate = set.StartsWith("^") && set.Length > 1;
                    regex.Append(negate ? "[^" : "[");
                    foreach (char m in negate ? set.Substring(1) : set)
                    {
                        regex.Append(m == '-' ? "-" : Regex.Escape(Fold(m.ToString())).Replace("]", "\\]"));
                    }
                    regex.Append(']');
                    i = close;
                }
                else { regex.Append(Regex.Escape(Fold(c.ToString()))); }
            }
            return Regex.IsMatch(Fold(value), regex.Append('$').ToString(), RegexOptions.Singleline);
        }
    }
}
