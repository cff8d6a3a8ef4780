// Stand-in for Microsoft SQL Server (the database engine holding SMSAllNew1): a TDS 7.4 listener on
// 127.0.0.1 enough for SqlClient (pre-login without encryption, SQL login, RPC calls of stored
// procedures, sp_executesql for the BACKUP/RESTORE DATABASE batches, errors as ERROR tokens). It
// loads the tables and procedures of the schema file and keeps the data in a SQLite file.
// Usage: dotnet SqlServerStandIn.dll <schema.sql> <data file> [port, default 14330]
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
if (args.Length < 2) { Console.Error.WriteLine("usage: SqlServerStandIn <schema.sql> <data file> [port]"); return 2; }
var engine = new Engine(args[0], args[1]);
var listener = new TcpListener(IPAddress.Loopback, args.Length > 2 ? int.Parse(args[2]) : 14330);
listener.Start();
Console.WriteLine("SQL Server stand-in on " + listener.LocalEndpoint + ", data in " + Path.GetFullPath(args[1]));
while (true)
{
    var client = listener.AcceptTcpClient();
    new Thread(() => new Session(client, engine).Run()) { IsBackground = true }.Start();
}

/// <summary>An error reported to the client with a SQL Server error number.</summary>
class SqlError(int number, string message) : Exception(message) { public int Number = number; }

class Stmt { public string Cond, Sql, Else; }
class Param { public string Name; public bool HasDefault; public object Default; }
class Proc { public string Name; public List<Param> Params = new(); public List<Stmt> Body = new(); }

/// <summary>Runs the schema's procedures on SQLite; one caller at a time.</summary>
class Engine
{
    const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;
    readonly SqliteConnection db;
    readonly Dictionary<string, Proc> procs = new(StringComparer.OrdinalIgnoreCase);

    public Engine(string schema, string dataFile)
    {
        db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = dataFile, Pooling = false }.ToString());
        db.Open();
        foreach (var part in Regex.Split(File.ReadAllText(schema), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
        {
            var b = Regex.Replace(part, @"--[^\n]*", "").Trim();
            if (Regex.IsMatch(b, @"^CREATE\s+TABLE\b", I))
            {
                // T-SQL to SQLite: IDENTITY int becomes the rowid alias, varchar(max) plain varchar.
                b = Regex.Replace(b, @"^CREATE\s+TABLE\b", "CREATE TABLE IF NOT EXISTS", I);
                b = Regex.Replace(b, @"\bint\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)", "INTEGER", I);
                Command(Regex.Replace(b, @"\(\s*max\s*\)", "", I), null).ExecuteNonQuery();
            }
            var m = Regex.Match(b, @"^CREATE\s+PROC(?:EDURE)?\s+(?:\[?dbo\]?\.)?\[?(\w+)\]?(.*?)\bAS\b(.*)$", I);
            if (m.Success) procs[m.Groups[1].Value] = ParseProc(m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value);
        }
        Console.WriteLine("schema " + schema + ": " + procs.Count + " procedures");
    }

    static Proc ParseProc(string name, string decl, string body)
    {
        var p = new Proc { Name = name };
        foreach (Match m in Regex.Matches(decl, @"(@\w+)\s+\w+(?:\s*\([^)]*\))?(?:\s*=\s*('[^']*'|[^\s,]+))?"))
        {
            var d = m.Groups[2].Value;
            p.Params.Add(new Param
            {
                Name = m.Groups[1].Value, HasDefault = m.Groups[2].Success,
                Default = !m.Groups[2].Success || d.Equals("NULL", StringComparison.OrdinalIgnoreCase) ? null : d.StartsWith("'") ? d.Trim('\'') : long.Parse(d)
            });
        }
        body = Regex.Replace(body.Trim(), @"^BEGIN\b(.*)\bEND$", "$1", I);
        foreach (var s in body.Split(';').Select(x => x.Trim()).Where(x => x.Length > 0))
        {
            var e = Regex.Match(s, @"^ELSE\s+(.*)$", I);
            if (e.Success) { p.Body[^1].Else = e.Groups[1].Value; continue; }
            var c = Regex.Match(s, @"^IF\s+(.*?)\s+((?:SELECT|INSERT|UPDATE|DELETE)\b.*)$", I);
            p.Body.Add(c.Success ? new Stmt { Cond = c.Groups[1].Value, Sql = c.Groups[2].Value } : new Stmt { Sql = s });
        }
        return p;
    }

    SqliteCommand Command(string sql, Dictionary<string, object> vals)
    {
        var c = db.CreateCommand();
        c.CommandText = sql;
        foreach (Match m in Regex.Matches(sql, @"@\w+"))
        {
            if (c.Parameters.Contains(m.Value)) continue;
            if (!vals.TryGetValue(m.Value, out var v)) throw new SqlError(137, "Must declare the scalar variable \"" + m.Value + "\".");
            c.Parameters.AddWithValue(m.Value, v is DateTime t ? t.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : v ?? DBNull.Value);
        }
        return c;
    }

    /// <summary>Runs a stored procedure, writing its result sets and row counts to w.</summary>
    public void Call(string name, List<(string Name, object Value, bool Default)> given, Tds w)
    {
        name = name.Split('.')[^1].Trim('[', ']');
        if (!procs.TryGetValue(name, out var p)) throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");
        var vals = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        foreach (var g in given)
        {
            var n = "@" + g.Name.TrimStart('@');
            if (!p.Params.Any(d => d.Name.Equals(n, StringComparison.OrdinalIgnoreCase))) throw new SqlError(8145, n + " is not a parameter for procedure " + p.Name + ".");
            if (!g.Default) vals[n] = g.Value;
        }
        foreach (var d in p.Params.Where(d => !vals.ContainsKey(d.Name)))
        {
            if (!d.HasDefault) throw new SqlError(201, "Procedure or function '" + p.Name + "' expects parameter '" + d.Name + "', which was not supplied.");
            vals[d.Name] = d.Default;
        }
        foreach (var s in p.Body)
        {
            var sql = s.Cond == null || (long)Command("SELECT CASE WHEN " + s.Cond + " THEN 1 ELSE 0 END", vals).ExecuteScalar() == 1 ? s.Sql : s.Else;
            if (sql == null) continue;
            using var c = Command(sql, vals);
            if (!Regex.IsMatch(sql, @"^SELECT\b", I)) { w.Done(0xFF, 0x11, sql.ToUpperInvariant()[0] switch { 'I' => 0xC3, 'D' => 0xC4, _ => 0xC5 }, c.ExecuteNonQuery()); continue; }
            using var r = c.ExecuteReader();
            w.Rows(r);
        }
    }

    /// <summary>The text batches the program sends: BACKUP DATABASE … TO DISK and RESTORE DATABASE … FROM DISK.</summary>
    public void Batch(string text, List<(string Name, object Value, bool Default)> given)
    {
        var m = Regex.Match(text, @"\b(BACKUP|RESTORE)\s+DATABASE\s+\[?\w+\]?\s+(?:TO|FROM)\s+DISK\s*=\s*(@\w+|N?'[^']*')", I);
        if (!m.Success) throw new SqlError(102, "The stand-in runs stored procedures and BACKUP/RESTORE DATABASE batches only.");
        var f = m.Groups[2].Value;
        var file = (f.StartsWith("@") ? given.FirstOrDefault(g => g.Name.Equals(f, StringComparison.OrdinalIgnoreCase)).Value as string : f.TrimStart('N').Trim('\''))
            ?? throw new SqlError(137, "Must declare the scalar variable \"" + f + "\".");
        file = file.Replace('\\', '/'); // a Windows-style path from the client names the same file here
        bool backup = m.Groups[1].Value.Equals("BACKUP", StringComparison.OrdinalIgnoreCase);
        try
        {
            using var other = new SqliteConnection(new SqliteConnectionStringBuilder
            { DataSource = file, Pooling = false, Mode = backup ? SqliteOpenMode.ReadWriteCreate : SqliteOpenMode.ReadOnly }.ToString());
            other.Open();
            if (backup) db.BackupDatabase(other); else other.BackupDatabase(db);
        }
        catch (SqliteException e) { throw new SqlError(3201, "Cannot open backup device '" + file + "'. " + e.Message); }
        Console.WriteLine((backup ? "backup to " : "restored from ") + file);
    }
}

/// <summary>Builds a TDS message (tokens, little-endian).</summary>
class Tds
{
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General CP1252, as SqlClient expects
    readonly MemoryStream ms = new();
    public readonly BinaryWriter W;
    public Tds() { W = new BinaryWriter(ms, Encoding.Unicode); }
    public byte[] ToArray() => ms.ToArray();
    public void B(string s) { W.Write((byte)s.Length); W.Write(Encoding.Unicode.GetBytes(s)); }
    public void US(string s) { W.Write((ushort)s.Length); W.Write(Encoding.Unicode.GetBytes(s)); }
    public void Done(byte token, ushort status, int cmd, long count) { W.Write(token); W.Write(status); W.Write((ushort)cmd); W.Write(count); }

    /// <summary>A token with a USHORT length before its body.</summary>
    public void Token(byte token, Action<Tds> body)
    {
        var t = new Tds();
        body(t);
        var b = t.ToArray();
        W.Write(token); W.Write((ushort)b.Length); W.Write(b);
    }

    public void Error(int number, string message, string proc) => Token(0xAA, t =>
    {
        t.W.Write(number); t.W.Write((byte)1); t.W.Write((byte)16);
        t.US(message); t.B("SQLSTANDIN"); t.B(proc); t.W.Write(1);
    });

    /// <summary>COLMETADATA, ROW per row and DONEINPROC: int columns as INTN, dates as DATETIMN, the rest NVARCHAR.</summary>
    public void Rows(SqliteDataReader r)
    {
        var kinds = new char[r.FieldCount];
        W.Write((byte)0x81); W.Write((ushort)r.FieldCount);
        for (int i = 0; i < r.FieldCount; i++)
        {
            var t = r.GetDataTypeName(i).ToLowerInvariant();
            kinds[i] = t.Contains("date") ? 'd' : t.Contains("int") ? 'i' : 's';
            W.Write(0); W.Write((ushort)1);
            if (kinds[i] == 'i') { W.Write((byte)0x26); W.Write((byte)4); }
            else if (kinds[i] == 'd') { W.Write((byte)0x6F); W.Write((byte)8); }
            else { W.Write((byte)0xE7); W.Write((ushort)8000); W.Write(Collation); }
            B(r.GetName(i));
        }
        long n = 0;
        for (; r.Read(); n++)
        {
            W.Write((byte)0xD1);
            for (int i = 0; i < kinds.Length; i++)
            {
                bool isNull = r.IsDBNull(i);
                if (kinds[i] == 's')
                {
                    if (isNull) { W.Write((ushort)0xFFFF); continue; }
                    var b = Encoding.Unicode.GetBytes(Convert.ToString(r.GetValue(i), CultureInfo.InvariantCulture));
                    W.Write((ushort)b.Length); W.Write(b);
                }
                else if (isNull) W.Write((byte)0);
                else if (kinds[i] == 'i') { W.Write((byte)4); W.Write((int)r.GetInt64(i)); }
                else
                {
                    var d = DateTime.Parse(r.GetString(i), CultureInfo.InvariantCulture);
                    W.Write((byte)8); W.Write((d.Date - new DateTime(1900, 1, 1)).Days); W.Write((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3));
                }
            }
        }
        Done(0xFF, 0x11, 0xC1, n);
    }
}

/// <summary>One client connection: packets in, one reply message per request.</summary>
class Session(TcpClient client, Engine engine)
{
    readonly NetworkStream s = client.GetStream();
    int packetSize = 4096;
    static readonly Encoding Ansi = Encoding.GetEncoding(1252);

    public void Run()
    {
        try
        {
            for (var (type, d) = Read(); d != null; (type, d) = Read())
            {
                var w = new Tds();
                if (type == 0x12) Prelogin(w);
                else if (type == 0x10) Login(d, w);
                else if (type == 0x06) w.Done(0xFD, 0x20, 0, 0); // attention: acknowledge the cancel
                else if (type == 0x03 || type == 0x01) Request(type, d, w);
                else return;
                Send(w.ToArray());
            }
        }
        catch (IOException) { }
        finally { client.Close(); }
    }

    (int, byte[]) Read()
    {
        var data = new MemoryStream();
        var h = new byte[8];
        int type;
        do
        {
            if (!Fill(h)) return (0, null);
            type = h[0];
            var body = new byte[(h[2] << 8 | h[3]) - 8];
            if (!Fill(body)) return (0, null);
            data.Write(body);
        } while ((h[1] & 1) == 0);
        return (type, data.ToArray());
    }

    bool Fill(byte[] b)
    {
        for (int got = 0, n; got < b.Length; got += n)
            if ((n = s.Read(b, got, b.Length - got)) == 0) return false;
        return true;
    }

    void Send(byte[] msg)
    {
        byte id = 1;
        for (int off = 0; off < msg.Length || off == 0; id++)
        {
            int n = Math.Min(packetSize - 8, msg.Length - off);
            bool last = off + n >= msg.Length;
            s.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, id, 0 });
            s.Write(msg, off, n);
            off += n;
            if (last) break;
        }
    }

    static void Prelogin(Tds w)
    {
        // Options VERSION, ENCRYPTION = NOT_SUP (2, so no TLS), INSTOPT, MARS off; 21 bytes of option table.
        byte[][] opts = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
        byte[] tokens = { 0, 1, 2, 4 };
        int off = opts.Length * 5 + 1;
        for (int i = 0; i < opts.Length; off += opts[i].Length, i++)
            w.W.Write(new byte[] { tokens[i], (byte)(off >> 8), (byte)off, 0, (byte)opts[i].Length });
        w.W.Write((byte)0xFF);
        foreach (var o in opts) w.W.Write(o);
    }

    void Login(byte[] d, Tds w)
    {
        // Any SQL login is accepted; the packet size and database asked for are confirmed.
        packetSize = Math.Clamp(BitConverter.ToInt32(d, 8), 512, 32767);
        var database = Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, 68), BitConverter.ToUInt16(d, 70) * 2);
        w.Token(0xAD, t => { t.W.Write((byte)1); t.W.Write(new byte[] { 0x74, 0, 0, 4 }); t.B("SQL Server stand-in"); t.W.Write(new byte[] { 15, 0, 0x07, 0xD0 }); });
        w.Token(0xE3, t => { t.W.Write((byte)1); t.B(database.Length > 0 ? database : "master"); t.B("master"); });
        w.Token(0xE3, t => { t.W.Write((byte)4); t.B(packetSize.ToString()); t.B("4096"); });
        w.Token(0xE3, t => { t.W.Write((byte)7); t.W.Write((byte)5); t.W.Write(Tds.Collation); t.W.Write((byte)0); });
        w.Done(0xFD, 0, 0, 0);
    }

    void Request(int type, byte[] d, Tds w)
    {
        int p = BitConverter.ToInt32(d, 0); // skip ALL_HEADERS
        string name = "";
        try
        {
            if (type == 0x01)
            {
                lock (engine) engine.Batch(Encoding.Unicode.GetString(d, p, d.Length - p), new());
                w.Done(0xFD, 0, 0, 0);
                return;
            }
            int len = BitConverter.ToUInt16(d, p); p += 2;
            if (len == 0xFFFF) { name = BitConverter.ToUInt16(d, p) == 10 ? "sp_executesql" : "#" + BitConverter.ToUInt16(d, p); p += 2; }
            else { name = Encoding.Unicode.GetString(d, p, len * 2); p += len * 2; }
            p += 2; // option flags
            var given = new List<(string, object, bool)>();
            while (p < d.Length)
            {
                var pn = Encoding.Unicode.GetString(d, p + 1, d[p] * 2); p += 1 + d[p] * 2;
                bool byDefault = (d[p++] & 2) != 0;
                given.Add((pn, Value(d, ref p), byDefault));
            }
            lock (engine)
            {
                if (name == "sp_executesql") engine.Batch((string)given[0].Item2, given.Skip(2).ToList());
                else engine.Call(name, given, w);
            }
            w.W.Write((byte)0x79); w.W.Write(0); // RETURNSTATUS 0
            w.Done(0xFE, 0, 0xE0, 0);
        }
        catch (Exception e)
        {
            w.Error(e is SqlError q ? q.Number : 50000, e.Message, name);
            w.Done(type == 0x01 ? (byte)0xFD : (byte)0xFE, 2, 0, 0);
        }
    }

    /// <summary>Reads one parameter's TYPE_INFO and value: INTN, BITN, DATETIMN, (N)VARCHAR, (N)CHAR.</summary>
    static object Value(byte[] d, ref int p)
    {
        byte t = d[p++];
        if (t == 0x26 || t == 0x68 || t == 0x6F)
        {
            int l = d[++p]; p++;
            object v = l == 0 ? null
                : t == 0x68 ? d[p] != 0
                : t == 0x6F && l == 4 ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(d, p)).AddMinutes(BitConverter.ToUInt16(d, p + 2))
                : t == 0x6F ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(d, p)).AddMilliseconds(BitConverter.ToUInt32(d, p + 4) / 0.3)
                : l switch { 1 => d[p], 2 => BitConverter.ToInt16(d, p), 4 => BitConverter.ToInt32(d, p), _ => BitConverter.ToInt64(d, p) };
            p += l;
            return v;
        }
        if (t != 0xA7 && t != 0xAF && t != 0xE7 && t != 0xEF) throw new SqlError(8016, "Parameter type 0x" + t.ToString("X2") + " is not supported by the stand-in.");
        int max = BitConverter.ToUInt16(d, p); p += 2 + 5; // max length, collation
        byte[] b;
        if (max == 0xFFFF) // (max) types come as PLP chunks
        {
            if (BitConverter.ToInt64(d, p) == -1) { p += 8; return null; }
            var ms = new MemoryStream();
            for (p += 8; ; )
            {
                int n = BitConverter.ToInt32(d, p); p += 4;
                if (n == 0) break;
                ms.Write(d, p, n); p += n;
            }
            b = ms.ToArray();
        }
        else
        {
            int l = BitConverter.ToUInt16(d, p); p += 2;
            if (l == 0xFFFF) return null;
            b = d[p..(p + l)]; p += l;
        }
        return (t >= 0xE7 ? Encoding.Unicode : Ansi).GetString(b);
    }
}
