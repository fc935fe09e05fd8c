// Part of the SQL Server stand-in (see Program.cs): the TDS tokens of its answers.
using System.Buffers.Binary;
using System.Globalization;
using System.Text;
using Microsoft.Data.Sqlite;

namespace TdsServer;

public class TokenWriter
{
    public const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
    public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10;
    /// <summary>
    /// Every text column and the login carry this one collation, where SQL Server reports each
    /// column's own.
    /// </summary>
    private static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x34]; // Latin1_General_CI_AS
    private readonly MemoryStream _out = new();
    private readonly List<long> _doneStatus = [];

    private enum Kind { Int, BigInt, Float, Text }

    /// <summary>The answer; every DONE but the last says that more follows.</summary>
    public byte[] ToArray()
    {
        var bytes = _out.ToArray();
        foreach (var at in _doneStatus.SkipLast(1))
            bytes[at] |= (byte)DoneMore;
        return bytes;
    }

    public void WriteDone(byte token, ushort status, ushort command, long count)
    {
        _out.WriteByte(token);
        _doneStatus.Add(_out.Position);
        UInt16(status);
        UInt16(command);
        Bytes(BitConverter.GetBytes(count));
    }

    public void WriteError(string message, int number = 50000)
    {
        var body = new MemoryStream();
        body.Write(BitConverter.GetBytes(number));
        // Every error goes out with state 1 and class 16, and SQLite errors all go out with number
        // 50000, where SQL Server's own errors carry their own numbers, states and severities.
        body.Write([1, 16]); // state, class
        body.Write(BitConverter.GetBytes((ushort)message.Length));
        body.Write(Encoding.Unicode.GetBytes(message));
        body.Write([0, 0]); // server name, procedure name
        body.Write(BitConverter.GetBytes(1)); // line number
        Token(0xAA, body.ToArray());
    }

    public void WriteEnvChange(byte type, string newValue, string oldValue)
    {
        var body = new MemoryStream();
        body.WriteByte(type);
        BVarChar(body, newValue);
        BVarChar(body, oldValue);
        Token(0xE3, body.ToArray());
    }

    public void WriteCollationChange() => Token(0xE3, [7, (byte)Collation.Length, .. Collation, 0]);

    public void WriteLoginAck()
    {
        var body = new MemoryStream();
        body.Write([1, 0x74, 0x00, 0x00, 0x04]); // SQL_TSQL, TDS 7.4
        BVarChar(body, "SQL Server stand-in");
        body.Write([11, 0, 0x0C, 0x38]); // reported as version 11.0
        Token(0xAD, body.ToArray());
    }

    public void WriteReturnStatus(int status)
    {
        _out.WriteByte(0x79);
        Bytes(BitConverter.GetBytes(status));
    }

    /// <summary>COLMETADATA and one ROW a row. A column's TDS type follows its declared SQLite type, else its values.</summary>
    public int WriteResultSet(SqliteDataReader reader)
    {
        var declared = new string[reader.FieldCount];
        var rows = new List<object[]>();
        while (reader.Read())
        {
            if (rows.Count == 0)
                for (var i = 0; i < declared.Length; i++)
                    declared[i] = reader.GetDataTypeName(i);
            var row = new object[reader.FieldCount];
            reader.GetValues(row);
            rows.Add(row);
        }
        var kinds = new Kind[declared.Length];
        _out.WriteByte(0x81);
        UInt16((ushort)kinds.Length);
        for (var i = 0; i < kinds.Length; i++)
        {
            kinds[i] = KindOf(declared[i] ?? DeclaredWithoutRows(reader, i), rows.Select(r => r[i]).FirstOrDefault(v => v is not DBNull));
            // Every column is marked nullable, where SQL Server reports whether the column allows
            // nulls.
            Bytes([0, 0, 0, 0, 0x01, 0x00]); // user type, flags: nullable
            // Only int, bigint, float and nvarchar(max) are sent, so dates, decimals or bits
            // arrive as text or numbers rather than as SQL Server's own types.
            Bytes(kinds[i] switch
            {
                Kind.Int => [0x26, 4],
                Kind.BigInt => [0x26, 8],
                Kind.Float => [0x6D, 8],
                _ => [0xE7, 0xFF, 0xFF, .. Collation],
            });
            BVarChar(_out, reader.GetName(i));
        }
        foreach (var row in rows)
        {
            _out.WriteByte(0xD1);
            for (var i = 0; i < kinds.Length; i++)
                WriteValue(kinds[i], row[i]);
        }
        return rows.Count;
    }

    private static string DeclaredWithoutRows(SqliteDataReader reader, int i)
    {
        try
        {
            return reader.GetDataTypeName(i);
        }
        catch (InvalidOperationException)
        {
            return ""; // an expression, and no row to tell its type
        }
    }

    private static Kind KindOf(string declared, object? sample)
    {
        declared = declared.ToUpperInvariant();
        if (declared.Contains("BIGINT")) return Kind.BigInt;
        if (declared.Contains("INT")) return Kind.Int;
        if (declared.Contains("FLOA") || declared.Contains("REAL") || declared.Contains("DOUB")) return Kind.Float;
        if (declared.Contains("CHAR") || declared.Contains("TEXT")) return Kind.Text;
        return sample switch { long => Kind.BigInt, double => Kind.Float, _ => Kind.Text };
    }

    private void WriteValue(Kind kind, object value)
    {
        if (value is DBNull)
        {
            Bytes(kind == Kind.Text ? BitConverter.GetBytes(ulong.MaxValue) : [0]);
            return;
        }
        byte[] bytes = kind switch
        {
            Kind.Int => BitConverter.GetBytes(Convert.ToInt32(value, CultureInfo.InvariantCulture)),
            Kind.BigInt => BitConverter.GetBytes(Convert.ToInt64(value, CultureInfo.InvariantCulture)),
            Kind.Float => BitConverter.GetBytes(Convert.ToDouble(value, CultureInfo.InvariantCulture)),
            _ => Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture)!),
        };
        if (kind == Kind.Text)
        {
            // PLP: total length, one chunk, the terminator
            Bytes(BitConverter.GetBytes((ulong)bytes.Length));
            if (bytes.Length > 0)
                Bytes(BitConverter.GetBytes(bytes.Length));
            Bytes(bytes);
            Bytes([0, 0, 0, 0]);
        }
        else
        {
            _out.WriteByte((byte)bytes.Length);
            Bytes(bytes);
        }
    }

    private void Token(byte token, byte[] body)
    {
        _out.WriteByte(token);
        UInt16((ushort)body.Length);
        Bytes(body);
    }

    private static void BVarChar(Stream s, string text)
    {
        s.WriteByte((byte)text.Length);
        s.Write(Encoding.Unicode.GetBytes(text));
    }

    private void UInt16(ushort value)
    {
        Span<byte> b = stackalloc byte[2];
        BinaryPrimitives.WriteUInt16LittleEndian(b, value);
        _out.Write(b);
    }

    private void Bytes(byte[] bytes) => _out.Write(bytes);
}
