// Part of the SQL Server stand-in (see Program.cs): reads an RPC request's names and typed parameter values.
using System.Buffers.Binary;
using System.Text;

namespace TdsServer;

public class TdsReader(byte[] data, int at)
{
    public bool More => at < data.Length;

    public byte Peek() => data[at];

    public byte Byte() => data[at++];

    public ushort UInt16() => BinaryPrimitives.ReadUInt16LittleEndian(Take(2));

    public string Unicode(int characters) => Encoding.Unicode.GetString(Take(characters * 2));

    public void SkipToEnd() => at = data.Length;

    /// <summary>TYPE_INFO and the value of one parameter, for the types SqlClient sends for ints, floats and strings.</summary>
    public object? Value()
    {
        var type = Byte();
        switch (type)
        {
            case 0x26 or 0x6D: // INTN, FLTN
                Byte(); // maximal length
                var length = Byte();
                if (length == 0)
                    return null;
                var bytes = Take(length);
                if (type == 0x6D)
                    return length == 4 ? BinaryPrimitives.ReadSingleLittleEndian(bytes) : BinaryPrimitives.ReadDoubleLittleEndian(bytes);
                return length switch
                {
                    1 => bytes[0],
                    2 => BinaryPrimitives.ReadInt16LittleEndian(bytes),
                    4 => BinaryPrimitives.ReadInt32LittleEndian(bytes),
                    _ => BinaryPrimitives.ReadInt64LittleEndian(bytes),
                };
            case 0xE7 or 0xEF: // NVARCHAR, NCHAR
                var longText = UInt16() == 0xFFFF;
                Take(5); // collation
                var text = longText ? Plp() : ShortBytes();
                return text == null ? null : Encoding.Unicode.GetString(text);
            default:
                throw new NotSupportedException($"The SQL Server stand-in does not take parameters of TDS type 0x{type:X2}.");
        }
    }

    private ReadOnlySpan<byte> Take(int count)
    {
        at += count;
        return data.AsSpan(at - count, count);
    }

    private byte[]? ShortBytes()
    {
        var length = UInt16();
        return length == 0xFFFF ? null : Take(length).ToArray();
    }

    /// <summary>A partially length-prefixed value: total length (all ones: null), then chunks up to a zero length.</summary>
    private byte[]? Plp()
    {
        if (BinaryPrimitives.ReadUInt64LittleEndian(Take(8)) == ulong.MaxValue)
            return null;
        var value = new MemoryStream();
        for (int chunk; (chunk = BinaryPrimitives.ReadInt32LittleEndian(Take(4))) != 0;)
            value.Write(Take(chunk));
        return value.ToArray();
    }
}
