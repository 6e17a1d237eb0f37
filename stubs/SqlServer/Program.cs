// Stand-in for SQL Server, which does not run here: a small TDS listener on 127.0.0.1 for what
// System.Data.SqlClient sends on the WebJobs' code paths (PRELOGIN, LOGIN7, RPC sp_executesql with int and
// nvarchar parameters). Each statement runs on the SQLite file FOLDER/<Initial Catalog>.db through
// Microsoft.Data.Sqlite. Usage: SqlServer PORT FOLDER
using Microsoft.Data.Sqlite;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace SqlServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine($"SQL Server stand-in at 127.0.0.1,{args[0]} on {args[1]}/<database>.db");
            while (true)
            {
                var client = listener.AcceptTcpClient();
                Task.Run(() => Serve(client, args[1]));
            }
        }

        static void Serve(TcpClient client, string folder)
        {
            SqliteConnection db = null;
            using (client)
            using (var stream = client.GetStream())
            {
                try
                {
                    while (true)
                    {
                        var (type, message) = Read(stream);
                        var reply = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
                        if (type == 0x12)
                        {
                            // PRELOGIN: VERSION, then ENCRYPTION = not supported, so the session stays plain.
                            reply.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 1, 0, 0, 0, 0, 0, 2 });
                        }
                        else if (type == 0x10)
                        {
                            db = new SqliteConnection("Data Source=" + Path.Combine(folder, Database(message) + ".db"));
                            db.Open();
                            // ENVCHANGE collation, LOGINACK (TDS 7.4), DONE.
                            reply.Write(new byte[] { 0xE3, 8, 0, 7, 5, 0x09, 0x04, 0xD0, 0, 0x34, 0 });
                            reply.Write(new byte[] { 0xAD, 22, 0, 1, 0x74, 0, 0, 4, 6 });
                            reply.Write("SQLite".ToCharArray());
                            reply.Write(1);
                            Done(reply, 0, 0);
                        }
                        else if (type == 0x03)
                        {
                            Execute(db, message, reply);
                        }
                        else
                        {
                            continue;
                        }

                        var payload = ((MemoryStream)reply.BaseStream).ToArray();
                        var header = new byte[] { 4, 1, (byte)((payload.Length + 8) >> 8), (byte)(payload.Length + 8), 0, 0, 1, 0 };
                        stream.Write(header);
                        stream.Write(payload);
                    }
                }
                catch (EndOfStreamException)
                {
                }
                finally
                {
                    db?.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads one message: the payloads of its packets up to the one marked end of message.
        /// </summary>
        static (byte, byte[]) Read(Stream stream)
        {
            var message = new MemoryStream();
            var header = new byte[8];
            do
            {
                stream.ReadExactly(header);
                var payload = new byte[(header[2] << 8 | header[3]) - 8];
                stream.ReadExactly(payload);
                message.Write(payload);
            }
            while ((header[1] & 1) == 0);
            return (header[0], message.ToArray());
        }

        /// <summary>
        /// The database name of LOGIN7: its offset and length in characters stand at byte 68.
        /// </summary>
        static string Database(byte[] login) =>
            Encoding.Unicode.GetString(login, BitConverter.ToUInt16(login, 68), 2 * BitConverter.ToUInt16(login, 70));

        /// <summary>
        /// Runs an RPC sp_executesql: its first parameter is the statement, its second the declaration of the
        /// others, which are the statement's named values.
        /// </summary>
        static void Execute(SqliteConnection db, byte[] rpc, BinaryWriter reply)
        {
            var reader = new BinaryReader(new MemoryStream(rpc), Encoding.Unicode);
            reader.ReadBytes(reader.ReadInt32() - 4);
            reader.ReadBytes(reader.ReadUInt16() == 0xFFFF ? 4 : 0);
            var command = db.CreateCommand();
            for (int i = 0; reader.BaseStream.Position < rpc.Length; i++)
            {
                var name = new string(reader.ReadChars(reader.ReadByte()));
                reader.ReadByte();
                var value = Value(reader);
                if (i == 0)
                {
                    command.CommandText = (string)value;
                }
                else if (i > 1)
                {
                    command.Parameters.AddWithValue(name, value ?? DBNull.Value);
                }
            }

            try
            {
                Done(reply, 0x10, command.ExecuteNonQuery());
            }
            catch (SqliteException e)
            {
                var text = Encoding.Unicode.GetBytes(e.Message);
                reply.Write((byte)0xAA);
                reply.Write((ushort)(text.Length + 14));
                reply.Write(50000);
                reply.Write((byte)1);
                reply.Write((byte)16);
                reply.Write((ushort)e.Message.Length);
                reply.Write(text);
                reply.Write((short)0);
                reply.Write(1);
                Done(reply, 2, 0);
            }
        }

        /// <summary>
        /// Reads the type and value of a parameter: INTN or NVARCHAR, the latter also as nvarchar(max).
        /// </summary>
        static object Value(BinaryReader reader)
        {
            var type = reader.ReadByte();
            if (type == 0x26)
            {
                reader.ReadByte();
                return reader.ReadByte() switch { 0 => null, 1 => reader.ReadByte(), 2 => reader.ReadInt16(), 4 => reader.ReadInt32(), _ => reader.ReadInt64() };
            }

            if (type != 0xE7)
            {
                throw new NotSupportedException($"TDS type 0x{type:X2}");
            }

            var maxLength = reader.ReadUInt16();
            reader.ReadBytes(5);
            if (maxLength != 0xFFFF)
            {
                var length = reader.ReadUInt16();
                return length == 0xFFFF ? null : Encoding.Unicode.GetString(reader.ReadBytes(length));
            }

            if (reader.ReadUInt64() == ulong.MaxValue)
            {
                return null;
            }

            var text = new MemoryStream();
            for (int chunk; (chunk = reader.ReadInt32()) != 0;)
            {
                text.Write(reader.ReadBytes(chunk));
            }

            return Encoding.Unicode.GetString(text.ToArray());
        }

        static void Done(BinaryWriter reply, ushort status, long rowCount)
        {
            reply.Write((byte)0xFD);
            reply.Write(status);
            reply.Write((ushort)0);
            reply.Write(rowCount);
        }
    }
}
