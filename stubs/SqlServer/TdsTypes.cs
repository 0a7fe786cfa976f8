// stubs/SqlServer (the replacement for SQL Server that hands on to PostgreSQL): TDS data types. A
// TdsType is one column's or parameter's TYPE_INFO: read from an RPC parameter (with its value, into
// a CLR value and a T-SQL type name), or chosen for a result column, and then written with values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Text;

namespace SqlServer
{
    /// <summary>
    /// Describes one column's or parameter's TDS type for both directions. Read parses an RPC
    /// parameter's TYPE_INFO and ReadValue then decodes the value that follows into a CLR value.
    /// ForColumn picks the type for a result column, WriteTypeInfo writes it into COLMETADATA, and
    /// WriteValue writes each row's value in the matching form. ForReturn turns a parameter's
    /// incoming type into one that can carry its output value back.
    /// </summary>
    sealed class TdsType
    {
        // Type tokens (MS-TDS 2.2.5.4).
        public const byte Null = 0x1F, Int1 = 0x30, Bit = 0x32, Int2 = 0x34, Int4 = 0x38, DateTim4 = 0x3A, Flt4 = 0x3B,
            Money = 0x3C, DateTime = 0x3D, Flt8 = 0x3E, Money4 = 0x7A, Int8 = 0x7F,
            Guid = 0x24, IntN = 0x26, BitN = 0x68, DecimalN = 0x6A, NumericN = 0x6C, FltN = 0x6D, MoneyN = 0x6E, DateTimN = 0x6F,
            DateN = 0x28, TimeN = 0x29, DateTime2N = 0x2A, DateTimeOffsetN = 0x2B,
            BigVarBin = 0xA5, BigVarChar = 0xA7, BigBinary = 0xAD, BigChar = 0xAF, NVarChar = 0xE7, NChar = 0xEF,
            Image = 0x22, Text = 0x23, NText = 0x63, Xml = 0xF1;

        /// <summary>SQL_Latin1_General_CP1_CI_AS, the collation sent at login and with every string column.</summary>
        public static readonly byte[] DefaultCollation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static readonly System.DateTime Epoch1900 = new System.DateTime(1900, 1, 1);
        static Encoding ansi;

        public byte Token;
        /// <summary>The length TYPE_INFO states: bytes for the fixed-size kinds, 0xFFFF for a PLP (max) type.</summary>
        public int MaxLength;
        public byte Precision, Scale;
        public byte[] Collation;
        /// <summary>The T-SQL name, e.g. "int", "nvarchar(50)", "decimal(18,2)".</summary>
        public string Name;

        bool IsPlp => MaxLength == 0xFFFF && (Token == NVarChar || Token == NChar || Token == BigVarChar || Token == BigChar || Token == BigVarBin || Token == BigBinary)
            || Token == Xml;

        static Encoding Ansi
        {
            get
            {
                if (ansi == null)
                {
                    Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                    ansi = Encoding.GetEncoding(1252);
                }
                return ansi;
            }
        }

        // ---- Reading an RPC parameter: TYPE_INFO, then the value ----

        public static TdsType Read(TdsReader r)
        {
            var t = new TdsType { Token = r.Byte() };
            switch (t.Token)
            {
                case Null: t.Name = "sql_variant"; break;
                case Int1: t.MaxLength = 1; t.Name = "tinyint"; break;
                case Bit: t.MaxLength = 1; t.Name = "bit"; break;
                case Int2: t.MaxLength = 2; t.Name = "smallint"; break;
                case Int4: t.MaxLength = 4; t.Name = "int"; break;
                case Int8: t.MaxLength = 8; t.Name = "bigint"; break;
                case DateTim4: t.MaxLength = 4; t.Name = "smalldatetime"; break;
                case DateTime: t.MaxLength = 8; t.Name = "datetime"; break;
                case Flt4: t.MaxLength = 4; t.Name = "real"; break;
                case Flt8: t.MaxLength = 8; t.Name = "float"; break;
                case Money4: t.MaxLength = 4; t.Name = "smallmoney"; break;
                case Money: t.MaxLength = 8; t.Name = "money"; break;
                case Guid: t.MaxLength = r.Byte(); t.Name = "uniqueidentifier"; break;
                case IntN:
                    t.MaxLength = r.Byte();
                    t.Name = t.MaxLength == 1 ? "tinyint" : t.MaxLength == 2 ? "smallint" : t.MaxLength == 8 ? "bigint" : "int";
                    break;
                case BitN: t.MaxLength = r.Byte(); t.Name = "bit"; break;
                case FltN: t.MaxLength = r.Byte(); t.Name = t.MaxLength == 4 ? "real" : "float"; break;
                case MoneyN: t.MaxLength = r.Byte(); t.Name = t.MaxLength == 4 ? "smallmoney" : "money"; break;
                case DateTimN: t.MaxLength = r.Byte(); t.Name = t.MaxLength == 4 ? "smalldatetime" : "datetime"; break;
                case DecimalN:
                case NumericN:
                    t.MaxLength = r.Byte();
                    t.Precision = r.Byte();
                    t.Scale = r.Byte();
                    t.Name = (t.Token == DecimalN ? "decimal" : "numeric") + "(" + t.Precision + "," + t.Scale + ")";
                    break;
                case DateN: t.Name = "date"; break;
                case TimeN: t.Scale = r.Byte(); t.Name = "time(" + t.Scale + ")"; break;
                case DateTime2N: t.Scale = r.Byte(); t.Name = "datetime2(" + t.Scale + ")"; break;
                case DateTimeOffsetN: t.Scale = r.Byte(); t.Name = "datetimeoffset(" + t.Scale + ")"; break;
                case BigVarBin:
                case BigBinary:
                    t.MaxLength = r.UInt16();
                    t.Name = (t.Token == BigVarBin ? "varbinary" : "binary") + Size(t.MaxLength, 1);
                    break;
                case BigVarChar:
                case BigChar:
                    t.MaxLength = r.UInt16();
                    t.Collation = r.Bytes(5);
                    t.Name = (t.Token == BigVarChar ? "varchar" : "char") + Size(t.MaxLength, 1);
                    break;
                case NVarChar:
                case NChar:
                    t.MaxLength = r.UInt16();
                    t.Collation = r.Bytes(5);
                    t.Name = (t.Token == NVarChar ? "nvarchar" : "nchar") + Size(t.MaxLength, 2);
                    break;
                case Image: t.MaxLength = r.Int32(); t.Name = "image"; break;
                case Text: t.MaxLength = r.Int32(); t.Collation = r.Bytes(5); t.Name = "text"; break;
                case NText: t.MaxLength = r.Int32(); t.Collation = r.Bytes(5); t.Name = "ntext"; break;
                case Xml:
                    if (r.Byte() != 0)
                    {
                        r.BVarChar();
                        r.BVarChar();
                        r.UsVarChar();
                    }
                    t.Name = "xml";
                    break;
                default:
                    // A type token not listed above, such as a table-valued parameter, throws
                    // here, whereas SQL Server accepts it as an RPC parameter.
                    throw new NotSupportedException("TDS type 0x" + t.Token.ToString("X2") + " is not supported");
            }
            return t;
        }

        static string Size(int maxLength, int bytesPerChar) =>
            maxLength == 0xFFFF ? "(max)" : "(" + Math.Max(1, maxLength / bytesPerChar) + ")";

        public object ReadValue(TdsReader r)
        {
            switch (Token)
            {
                case Null: return null;
                case Int1: case Bit: case Int2: case Int4: case Int8: case DateTim4: case DateTime: case Flt4: case Flt8: case Money4: case Money:
                    return Decode(r.Bytes(MaxLength));
                case Guid: case IntN: case BitN: case FltN: case MoneyN: case DateTimN: case DecimalN: case NumericN:
                case DateN: case TimeN: case DateTime2N: case DateTimeOffsetN:
                    int n = r.Byte();
                    return n == 0 ? null : Decode(r.Bytes(n));
                case Image: case Text: case NText:
                    int length = r.Int32();
                    return length == -1 ? null : Decode(r.Bytes(length));
                default:
                    if (IsPlp)
                    {
                        long total = r.Int64();
                        if (total == -1)
                            return null;
                        var all = new System.IO.MemoryStream();
                        for (int chunk = r.Int32(); chunk != 0; chunk = r.Int32())
                            all.Write(r.Bytes(chunk));
                        return Decode(all.ToArray());
                    }
                    int len = r.UInt16();
                    return len == 0xFFFF ? null : Decode(r.Bytes(len));
            }
        }

        object Decode(byte[] b)
        {
            switch (Token)
            {
                case Int1: return b[0];
                case Bit: case BitN: return b[0] != 0;
                case Int2: return BitConverter.ToInt16(b, 0);
                case Int4: return BitConverter.ToInt32(b, 0);
                case Int8: return BitConverter.ToInt64(b, 0);
                case IntN:
                    return b.Length == 1 ? b[0] : b.Length == 2 ? BitConverter.ToInt16(b, 0) : b.Length == 4 ? BitConverter.ToInt32(b, 0) : (object)BitConverter.ToInt64(b, 0);
                case Flt4: return BitConverter.ToSingle(b, 0);
                case Flt8: return BitConverter.ToDouble(b, 0);
                case FltN: return b.Length == 4 ? BitConverter.ToSingle(b, 0) : (object)BitConverter.ToDouble(b, 0);
                case Money4: return BitConverter.ToInt32(b, 0) / 10000m;
                case Money: return ReadMoney8(b);
                case MoneyN: return b.Length == 4 ? BitConverter.ToInt32(b, 0) / 10000m : ReadMoney8(b);
                case DateTim4: return ReadSmallDateTime(b);
                case DateTime: return ReadDateTime8(b);
                case DateTimN: return b.Length == 4 ? ReadSmallDateTime(b) : ReadDateTime8(b);
                case Guid: return new Guid(b);
                case DecimalN:
                case NumericN:
                    var magnitude = new BigInteger(b.AsSpan(1), isUnsigned: true);
                    decimal d = (decimal)magnitude / Pow10(Scale);
                    return b[0] == 1 ? d : -d;
                case DateN: return System.DateTime.MinValue.AddDays(ReadUInt24(b, 0));
                case TimeN: return ReadTime(b, 0, b.Length);
                case DateTime2N:
                    return System.DateTime.MinValue.AddDays(ReadUInt24(b, b.Length - 3)) + ReadTime(b, 0, b.Length - 3);
                case DateTimeOffsetN:
                    var utc = System.DateTime.MinValue.AddDays(ReadUInt24(b, b.Length - 5)) + ReadTime(b, 0, b.Length - 5);
                    return utc.AddMinutes(BitConverter.ToInt16(b, b.Length - 2));
                case BigVarChar: case BigChar: case Text:
                    return Ansi.GetString(b);
                case NVarChar: case NChar: case NText: case Xml:
                    return Encoding.Unicode.GetString(b);
                default:
                    return b;
            }
        }

        static decimal ReadMoney8(byte[] b) => (((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4)) / 10000m;
        static System.DateTime ReadSmallDateTime(byte[] b) => Epoch1900.AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));

        static System.DateTime ReadDateTime8(byte[] b) =>
            Epoch1900.AddDays(BitConverter.ToInt32(b, 0)).AddTicks((BitConverter.ToUInt32(b, 4) * 10_000_000L + 150) / 300);

        static int ReadUInt24(byte[] b, int at) => b[at] | (b[at + 1] << 8) | (b[at + 2] << 16);

        TimeSpan ReadTime(byte[] b, int at, int count)
        {
            long units = 0;
            for (int i = count - 1; i >= 0; i--)
                units = (units << 8) | b[at + i];
            for (int s = Scale; s < 7; s++)
                units *= 10;
            return new TimeSpan(units);
        }

        static decimal Pow10(int n)
        {
            decimal p = 1;
            for (int i = 0; i < n; i++)
                p *= 10;
            return p;
        }

        // ---- Choosing a result column's type ----

        /// <summary>The TDS type for a result column: by its T-SQL type name when given, else by its CLR type;
        /// the values decide the scale of a decimal with none given and whether a string or binary needs max.</summary>
        public static TdsType ForColumn(ResultColumn column, IEnumerable<object> values)
        {
            string name = (column.TypeName ?? "").Trim().ToLowerInvariant();
            string args = null;
            int paren = name.IndexOf('(');
            if (paren >= 0)
            {
                args = name.Substring(paren + 1).TrimEnd(')', ' ');
                name = name.Substring(0, paren).Trim();
            }
            if (name.Length == 0)
                name = NameOf(column.ClrType);
            switch (name)
            {
                case "uniqueidentifier": return new TdsType { Token = Guid, MaxLength = 16, Name = name };
                case "tinyint": return new TdsType { Token = IntN, MaxLength = 1, Name = name };
                case "smallint": return new TdsType { Token = IntN, MaxLength = 2, Name = name };
                case "int": return new TdsType { Token = IntN, MaxLength = 4, Name = name };
                case "bigint": return new TdsType { Token = IntN, MaxLength = 8, Name = name };
                case "bit": return new TdsType { Token = BitN, MaxLength = 1, Name = name };
                // In this stub a smallmoney column goes out as an 8-byte MoneyN named money, and a
                // smalldatetime column becomes an 8-byte datetime two lines below. SQL Server
                // sends each of these as its own 4-byte kind.
                case "money": case "smallmoney": return new TdsType { Token = MoneyN, MaxLength = 8, Name = "money" };
                case "float": return new TdsType { Token = FltN, MaxLength = 8, Name = name };
                case "real": return new TdsType { Token = FltN, MaxLength = 4, Name = name };
                case "datetime": case "smalldatetime": return new TdsType { Token = DateTimN, MaxLength = 8, Name = "datetime" };
                case "date": return new TdsType { Token = DateN, Name = name };
                // A time, datetime2 or datetimeoffset column always gets scale 7 here, and any
                // scale in its type name is ignored. SQL Server states the column's declared
                // scale.
                case "time": return new TdsType { Token = TimeN, Scale = 7, Name = name };
                case "datetime2": return new TdsType { Token = DateTime2N, Scale = 7, Name = name };
                case "datetimeoffset": return new TdsType { Token = DateTimeOffsetN, Scale = 7, Name = name };
                case "decimal":
                case "numeric":
                    // Every decimal or numeric column goes out as DecimalN with a 17-byte length,
                    // and with precision 38 when its name gives none. SQL Server states the
                    // column's own precision and scale, with a length of 5, 9, 13 or 17 bytes
                    // chosen by the precision.
                    byte precision = 38, scale = 0;
                    if (args != null)
                    {
                        var parts = args.Split(',');
                        precision = byte.Parse(parts[0].Trim(), CultureInfo.InvariantCulture);
                        if (parts.Length > 1)
                            scale = byte.Parse(parts[1].Trim(), CultureInfo.InvariantCulture);
                    }
                    else
                        foreach (object v in values)
                            if (v is decimal d)
                                scale = Math.Max(scale, d.Scale);
                    return new TdsType { Token = DecimalN, MaxLength = 17, Precision = precision, Scale = scale, Name = name };
                case "varbinary": case "binary": case "image": case "timestamp": case "rowversion":
                    bool longBinary = name == "image" || args == "max" || values.Any(v => v is byte[] b && b.Length > 8000);
                    // Binary, timestamp, rowversion and image columns all become varbinary here,
                    // with 8000 or max as the length. SQL Server sends each of these with its own
                    // type token and declared length.
                    return new TdsType { Token = BigVarBin, MaxLength = longBinary ? 0xFFFF : 8000, Name = "varbinary" };
                default:
                    bool longText = name == "text" || name == "ntext" || name == "xml" || args == "max"
                        || values.Any(v => v != null && !(v is DBNull) && Text4000(v).Length > 4000);
                    // Every other column, including varchar, char, text and xml, goes out as
                    // nvarchar of 8000 bytes or max, always with the one default collation. SQL
                    // Server sends each string type with its own token, its declared length and
                    // the column's collation.
                    return new TdsType { Token = NVarChar, MaxLength = longText ? 0xFFFF : 8000, Collation = DefaultCollation, Name = "nvarchar" };
            }
        }

        static string NameOf(Type t)
        {
            if (t == null) return "nvarchar";
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (t == typeof(System.Guid)) return "uniqueidentifier";
            if (t == typeof(int)) return "int";
            if (t == typeof(long)) return "bigint";
            if (t == typeof(short)) return "smallint";
            if (t == typeof(byte)) return "tinyint";
            if (t == typeof(bool)) return "bit";
            if (t == typeof(decimal)) return "decimal";
            if (t == typeof(double)) return "float";
            if (t == typeof(float)) return "real";
            if (t == typeof(System.DateTime)) return "datetime";
            if (t == typeof(DateTimeOffset)) return "datetimeoffset";
            if (t == typeof(TimeSpan)) return "time";
            if (t == typeof(byte[])) return "varbinary";
            return "nvarchar";
        }

        static string Text4000(object v) => v as string ?? Convert.ToString(v, CultureInfo.InvariantCulture);

        // ---- Writing ----

        public void WriteTypeInfo(TdsWriter w)
        {
            w.Byte(Token);
            switch (Token)
            {
                case Guid: case IntN: case BitN: case FltN: case MoneyN: case DateTimN:
                    w.Byte((byte)MaxLength);
                    break;
                case DecimalN: case NumericN:
                    w.Byte((byte)MaxLength);
                    w.Byte(Precision);
                    w.Byte(Scale);
                    break;
                case TimeN: case DateTime2N: case DateTimeOffsetN:
                    w.Byte(Scale);
                    break;
                case BigVarBin: case BigBinary:
                    w.UInt16(MaxLength);
                    break;
                case BigVarChar: case BigChar: case NVarChar: case NChar:
                    w.UInt16(MaxLength);
                    w.Bytes(Collation ?? DefaultCollation);
                    break;
                case Image: case Text: case NText:
                    w.Int32(MaxLength);
                    if (Token != Image)
                        w.Bytes(Collation ?? DefaultCollation);
                    break;
                case Xml:
                    w.Byte(0);
                    break;
                case DateN:
                    break;
                default:
                    throw new NotSupportedException("TDS type 0x" + Token.ToString("X2") + " can't be written");
            }
        }

        /// <summary>The type an output parameter's value goes back in: the one it came in, written with a
        /// length where it came without one (the fixed kinds have no NULL), max where the value is longer.</summary>
        public TdsType ForReturn(object value)
        {
            int length = value is string s ? s.Length * 2 : value is byte[] b ? b.Length : 0;
            if (length > MaxLength && (Token == NVarChar || Token == NChar || Token == BigVarChar || Token == BigChar))
                return new TdsType { Token = NVarChar, MaxLength = 0xFFFF, Collation = DefaultCollation, Name = "nvarchar(max)" };
            if (length > MaxLength && (Token == BigVarBin || Token == BigBinary))
                return new TdsType { Token = BigVarBin, MaxLength = 0xFFFF, Name = "varbinary(max)" };
            switch (Token)
            {
                case Int1: case Int2: case Int4: case Int8: return new TdsType { Token = IntN, MaxLength = MaxLength, Name = Name };
                case Bit: return new TdsType { Token = BitN, MaxLength = 1, Name = Name };
                case Flt4: case Flt8: return new TdsType { Token = FltN, MaxLength = MaxLength, Name = Name };
                case Money: case Money4: return new TdsType { Token = MoneyN, MaxLength = MaxLength, Name = Name };
                case DateTime: case DateTim4: return new TdsType { Token = DateTimN, MaxLength = MaxLength, Name = Name };
                case Text: case NText: return new TdsType { Token = NVarChar, MaxLength = 0xFFFF, Collation = DefaultCollation, Name = "nvarchar(max)" };
                case Image: return new TdsType { Token = BigVarBin, MaxLength = 0xFFFF, Name = "varbinary(max)" };
                case Null: return new TdsType { Token = NVarChar, MaxLength = 0xFFFF, Collation = DefaultCollation, Name = "nvarchar(max)" };
                default: return this;
            }
        }

        public void WriteValue(TdsWriter w, object value)
        {
            if (value is DBNull)
                value = null;
            switch (Token)
            {
                case Guid:
                    if (value == null) { w.Byte(0); return; }
                    w.Byte(16);
                    w.Bytes((value is System.Guid g ? g : System.Guid.Parse(value.ToString())).ToByteArray());
                    return;
                case IntN:
                    if (value == null) { w.Byte(0); return; }
                    w.Byte((byte)MaxLength);
                    long l = value is bool bo ? (bo ? 1 : 0) : Convert.ToInt64(value, CultureInfo.InvariantCulture);
                    for (int i = 0; i < MaxLength; i++)
                        w.Byte((byte)(l >> (8 * i)));
                    return;
                case BitN:
                    if (value == null) { w.Byte(0); return; }
                    w.Byte(1);
                    w.Byte((byte)(Convert.ToBoolean(value, CultureInfo.InvariantCulture) ? 1 : 0));
                    return;
                case FltN:
                    if (value == null) { w.Byte(0); return; }
                    w.Byte((byte)MaxLength);
                    w.Bytes(MaxLength == 4 ? BitConverter.GetBytes(Convert.ToSingle(value, CultureInfo.InvariantCulture))
                        : BitConverter.GetBytes(Convert.ToDouble(value, CultureInfo.InvariantCulture)));
                    return;
                case MoneyN:
                    if (value == null) { w.Byte(0); return; }
                    long money = (long)decimal.Round(Convert.ToDecimal(value, CultureInfo.InvariantCulture) * 10000m);
                    w.Byte((byte)MaxLength);
                    if (MaxLength == 4)
                        w.Int32((int)money);
                    else
                    {
                        w.Int32((int)(money >> 32));
                        w.Int32((int)money);
                    }
                    return;
                case DateTimN:
                    if (value == null) { w.Byte(0); return; }
                    var dt = ToDateTime(value);
                    int days = (dt.Date - Epoch1900).Days;
                    if (MaxLength == 4)
                    {
                        w.Byte(4);
                        w.UInt16(days);
                        w.UInt16((int)dt.TimeOfDay.TotalMinutes);
                        return;
                    }
                    long ticks300 = (dt.TimeOfDay.Ticks * 300 + 5_000_000) / 10_000_000;
                    if (ticks300 >= 300L * 86400)
                    {
                        days++;
                        ticks300 = 0;
                    }
                    w.Byte(8);
                    w.Int32(days);
                    w.Int32((int)ticks300);
                    return;
                case DecimalN:
                case NumericN:
                    if (value == null) { w.Byte(0); return; }
                    decimal dec = decimal.Round(Convert.ToDecimal(value, CultureInfo.InvariantCulture), Scale, MidpointRounding.AwayFromZero);
                    var mantissa = Mantissa(Math.Abs(dec), Scale);
                    w.Byte(17);
                    w.Byte((byte)(dec < 0 ? 0 : 1));
                    var mb = mantissa.ToByteArray(isUnsigned: true, isBigEndian: false);
                    for (int i = 0; i < 16; i++)
                        w.Byte(i < mb.Length ? mb[i] : (byte)0);
                    return;
                case DateN:
                    if (value == null) { w.Byte(0); return; }
                    w.Byte(3);
                    WriteUInt24(w, (ToDateTime(value).Date - System.DateTime.MinValue).Days);
                    return;
                case TimeN:
                    if (value == null) { w.Byte(0); return; }
                    TimeSpan ts = value is TimeSpan t ? t : ToDateTime(value).TimeOfDay;
                    w.Byte((byte)TimeBytes);
                    WriteTime(w, ts.Ticks);
                    return;
                case DateTime2N:
                    if (value == null) { w.Byte(0); return; }
                    var d2 = ToDateTime(value);
                    w.Byte((byte)(TimeBytes + 3));
                    WriteTime(w, d2.TimeOfDay.Ticks);
                    WriteUInt24(w, (d2.Date - System.DateTime.MinValue).Days);
                    return;
                case DateTimeOffsetN:
                    if (value == null) { w.Byte(0); return; }
                    var dto = value is DateTimeOffset o ? o : new DateTimeOffset(System.DateTime.SpecifyKind(ToDateTime(value), DateTimeKind.Utc));
                    var u = dto.UtcDateTime;
                    w.Byte((byte)(TimeBytes + 5));
                    WriteTime(w, u.TimeOfDay.Ticks);
                    WriteUInt24(w, (u.Date - System.DateTime.MinValue).Days);
                    w.UInt16((int)dto.Offset.TotalMinutes);
                    return;
                case BigVarBin:
                case BigBinary:
                    byte[] bin = value == null ? null : value as byte[] ?? throw new InvalidCastException("binary column value of type " + value.GetType().Name);
                    WriteBytes(w, bin);
                    return;
                case BigVarChar:
                case BigChar:
                    WriteBytes(w, value == null ? null : Ansi.GetBytes(Text4000(value)));
                    return;
                default:
                    WriteBytes(w, value == null ? null : Encoding.Unicode.GetBytes(value is bool b1 ? (b1 ? "1" : "0") : Text4000(value)));
                    return;
            }
        }

        static BigInteger Mantissa(decimal abs, int scale)
        {
            int[] bits = decimal.GetBits(abs);
            var m = new BigInteger((uint)bits[0]) | (new BigInteger((uint)bits[1]) << 32) | (new BigInteger((uint)bits[2]) << 64);
            int have = (bits[3] >> 16) & 0xFF;
            for (; have < scale; have++)
                m *= 10;
            for (; have > scale; have--)
                m /= 10;
            return m;
        }

        static System.DateTime ToDateTime(object value) =>
            value is System.DateTime d ? d : value is DateTimeOffset o ? o.DateTime : Convert.ToDateTime(value, CultureInfo.InvariantCulture);

        static void WriteUInt24(TdsWriter w, int v)
        {
            w.Byte((byte)v);
            w.Byte((byte)(v >> 8));
            w.Byte((byte)(v >> 16));
        }

        int TimeBytes => Scale <= 2 ? 3 : Scale <= 4 ? 4 : 5;

        /// <summary>A time of day in units of 10^-Scale seconds, in as many bytes as the scale takes.</summary>
        void WriteTime(TdsWriter w, long ticks)
        {
            for (int s = Scale; s < 7; s++)
                ticks /= 10;
            for (int i = 0; i < TimeBytes; i++)
                w.Byte((byte)(ticks >> (8 * i)));
        }

        void WriteBytes(TdsWriter w, byte[] data)
        {
            if (IsPlp)
            {
                if (data == null)
                {
                    w.Int64(-1);
                    return;
                }
                w.Int64(data.Length);
                if (data.Length > 0)
                {
                    w.Int32(data.Length);
                    w.Bytes(data);
                }
                w.Int32(0);
                return;
            }
            if (data == null)
            {
                w.UInt16(0xFFFF);
                return;
            }
            if (data.Length > MaxLength)
                throw new InvalidOperationException("value longer than its column (" + data.Length + " bytes)");
            w.UInt16(data.Length);
            w.Bytes(data);
        }
    }
}
