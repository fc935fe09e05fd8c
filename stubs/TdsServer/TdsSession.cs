// Part of the SQL Server stand-in (see Program.cs): one client connection, its TDS messages and answers.
using System.Buffers.Binary;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

namespace TdsServer;

public class TdsSession(TcpClient client, string connectionString)
{
    private const byte SqlBatch = 0x01, Rpc = 0x03, Reply = 0x04, Login7 = 0x10, PreLogin = 0x12;
    private readonly NetworkStream _stream = client.GetStream();
    private int _packetSize = 4096;
    private byte _packetId;

    public void Run()
    {
        using var _ = client;
        using var db = new SqliteConnection(connectionString);
        db.Open();
        while (ReadMessage() is var (type, data))
        {
            var w = new TokenWriter();
            var packetSize = _packetSize;
            switch (type)
            {
                case PreLogin:
                    Send(PreLoginReply());
                    continue;
                case Login7:
                    packetSize = Login(data, w);
                    break;
                case SqlBatch:
                    var headers = BinaryPrimitives.ReadInt32LittleEndian(data);
                    Execute(db, Encoding.Unicode.GetString(data, headers, data.Length - headers), [], w, TokenWriter.Done);
                    break;
                case Rpc:
                    RemoteProcedureCalls(db, data, w);
                    break;
                // Message types other than these five get an error. An attention (cancel) message
                // also lands here, where SQL Server would acknowledge it with a DONE that carries
                // the attention flag.
                default:
                    w.WriteError($"The SQL Server stand-in does not take TDS messages of type 0x{type:X2}.");
                    w.WriteDone(TokenWriter.Done, TokenWriter.DoneError, 0, 0);
                    break;
            }
            Send(w.ToArray());
            _packetSize = packetSize;
        }
    }

    /// <summary>The pre-login answer: a version, encryption not supported, no instance, no MARS.</summary>
    private static byte[] PreLoginReply()
    {
        byte[][] options = [[11, 0, 0x0C, 0x38, 0, 0], [2], [0], [], [0]]; // VERSION, ENCRYPTION, INSTOPT, THREADID, MARS
        var reply = new List<byte>();
        var offset = options.Length * 5 + 1;
        for (var i = 0; i < options.Length; i++)
        {
            reply.AddRange([(byte)i, (byte)(offset >> 8), (byte)offset, 0, (byte)options[i].Length]);
            offset += options[i].Length;
        }
        reply.Add(0xFF);
        foreach (var option in options)
            reply.AddRange(option);
        return reply.ToArray();
    }

    /// <summary>Accepts any LOGIN7 and answers with the database, collation, packet size and LOGINACK.</summary>
    private static int Login(byte[] data, TokenWriter w)
    {
        var packetSize = BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(8));
        var databaseAt = BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(68));
        var databaseLength = BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(70));
        var database = databaseLength == 0 ? "master" : Encoding.Unicode.GetString(data, databaseAt, databaseLength * 2);
        w.WriteEnvChange(1, database, "master");
        w.WriteCollationChange();
        // The client's packet size is taken as asked, with no bounds, where SQL Server keeps it
        // within its configured network packet size range.
        w.WriteEnvChange(4, packetSize.ToString(), "4096");
        w.WriteLoginAck();
        w.WriteDone(TokenWriter.Done, 0, 0, 0);
        return packetSize;
    }

    /// <summary>RPC requests: sp_executesql runs its statement with its parameters; other procedures don't exist here.</summary>
    private static void RemoteProcedureCalls(SqliteConnection db, byte[] data, TokenWriter w)
    {
        var r = new TdsReader(data, BinaryPrimitives.ReadInt32LittleEndian(data));
        while (r.More)
        {
            var nameLength = r.UInt16();
            // Of the numbered procedures only 10 is known. SQL Server also runs others, such as
            // sp_prepexec (13), which here end in the not-found error.
            var procedure = nameLength != 0xFFFF ? r.Unicode(nameLength) : r.UInt16() == 10 ? "sp_executesql" : "#proc";
            r.UInt16(); // option flags
            try
            {
                var parameters = new List<(string Name, object? Value)>();
                while (r.More && r.Peek() is not (0xFF or 0xFE or 0x80))
                {
                    var name = r.Unicode(r.Byte());
                    r.Byte(); // status flags
                    parameters.Add((name, r.Value()));
                }
                // The second parameter, the declaration list, is skipped and the values go to
                // SQLite as read, whereas SQL Server types them by that list.
                if (procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) && parameters.Count > 0 && parameters[0].Value is string statement)
                    Execute(db, statement, parameters.Skip(2), w, TokenWriter.DoneInProc);
                else
                    w.WriteError($"Could not find stored procedure '{procedure}'.", 2812);
            }
            catch (NotSupportedException e)
            {
                w.WriteError(e.Message);
                r.SkipToEnd();
            }
            w.WriteReturnStatus(0);
            w.WriteDone(TokenWriter.DoneProc, 0, 0, 0);
            if (r.More)
                r.Byte(); // batch separator
        }
    }

    /// <summary>Runs one batch on SQLite: a result set and its DONE for each statement that returns rows, then the row count.</summary>
    private static void Execute(SqliteConnection db, string sql, IEnumerable<(string Name, object? Value)> parameters, TokenWriter w, byte done)
    {
        Console.WriteLine(sql.Trim());
        try
        {
            using var command = db.CreateCommand();
            command.CommandText = SqlDialect.ToSqlite(sql);
            foreach (var (name, value) in parameters)
                command.Parameters.AddWithValue(name, value ?? DBNull.Value);
            using var reader = command.ExecuteReader();
            var results = 0;
            do
            {
                if (reader.FieldCount == 0)
                    continue;
                w.WriteDone(done, TokenWriter.DoneCount, 0xC1, w.WriteResultSet(reader));
                results++;
            }
            while (reader.NextResult());
            if (reader.RecordsAffected >= 0)
                w.WriteDone(done, TokenWriter.DoneCount, 0xC3, reader.RecordsAffected);
            else if (results == 0)
                w.WriteDone(done, 0, 0, 0);
        }
        catch (Exception e) when (e is SqliteException or InvalidOperationException or FormatException or OverflowException)
        {
            Console.WriteLine($"  error: {e.Message}");
            w.WriteError(e.Message);
            w.WriteDone(done, TokenWriter.DoneError, 0, 0);
        }
    }

    private (byte Type, byte[] Data)? ReadMessage()
    {
        var data = new MemoryStream();
        var header = new byte[8];
        byte type;
        do
        {
            if (_stream.ReadAtLeast(header, 8, throwOnEndOfStream: false) < 8)
                return null;
            type = header[0];
            var body = new byte[BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2)) - 8];
            _stream.ReadExactly(body);
            data.Write(body);
        }
        while ((header[1] & 0x01) == 0); // end of message
        return (type, data.ToArray());
    }

    private void Send(byte[] payload)
    {
        var room = _packetSize - 8;
        for (var at = 0; at == 0 || at < payload.Length; at += room)
        {
            var length = Math.Min(room, payload.Length - at);
            var packet = new byte[length + 8];
            packet[0] = Reply;
            packet[1] = (byte)(at + length >= payload.Length ? 0x01 : 0x00);
            BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(2), (ushort)packet.Length);
            packet[6] = ++_packetId;
            payload.AsSpan(at, length).CopyTo(packet.AsSpan(8));
            _stream.Write(packet);
        }
    }
}
