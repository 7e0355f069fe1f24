// Stand-in for SQL Server: loads the scripts named on its command line into an in-memory SQLite
// database, then answers TDS on 127.0.0.1:1433 (MARS included), running each SQL batch on SQLite.
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.SqlServer.Server;
using Mono.Data.Sqlite;

class Program
{
    static SqliteConnection db = new SqliteConnection("Data Source=:memory:");
    static Dictionary<string, Type> types = new Dictionary<string, Type>();

    static void Main(string[] args)
    {
        db.Open();
        new SqliteCommand("attach ':memory:' as dbo", db).ExecuteNonQuery();
        foreach (string script in args)
            foreach (string sql in File.ReadAllText(script).Split(';'))
            {
                Match m = Regex.Match(sql, @"create type (\w+) external name (\w+)\.\[(.+)\]", RegexOptions.IgnoreCase);
                if (m.Success) types[m.Groups[1].Value] = Type.GetType(m.Groups[3].Value + ", " + m.Groups[2].Value, true);
                else if (sql.Trim() != "") new SqliteCommand(sql, db).ExecuteNonQuery();
            }
        TcpListener listener = new TcpListener(IPAddress.Loopback, 1433);
        listener.Start();
        while (true)
        {
            Stream client = listener.AcceptTcpClient().GetStream();
            // A batch that fails here ends its connection silently, whereas SQL Server would send
            // the client an error and keep the session open.
            new Thread(() => { try { Serve(client); } catch (Exception) { } }).Start();
        }
    }

    static void Serve(Stream client)
    {
        BinaryReader r = new BinaryReader(client);
        int[] sent = new int[65536];
        string database = "";
        while (true)
        {
            byte[] h = r.ReadBytes(8), smp = null;
            if (h[0] == 0x53)
            {
                // An SMP frame: SYN, ACK and FIN carry no TDS packet.
                smp = h.Concat(r.ReadBytes(8)).ToArray();
                if (smp[1] != 8) continue;
                h = r.ReadBytes(8);
            }
            byte[] body = r.ReadBytes((h[2] << 8 | h[3]) - 8);
            MemoryStream m = new MemoryStream();
            BinaryWriter w = new BinaryWriter(m);
            if (h[0] == 0x12)
                w.Write(new byte[] { 0, 0, 26, 0, 6, 1, 0, 32, 0, 1, 2, 0, 33, 0, 1, 3, 0, 34, 0, 0, 4, 0, 34, 0, 1, 255, 15, 0, 0, 0, 0, 0, 2, 0, 1 });
            else if (h[0] == 0x10)
            {
                database = Encoding.Unicode.GetString(body, BitConverter.ToUInt16(body, 68), BitConverter.ToUInt16(body, 70) * 2);
                // Every login gets this same fixed reply whatever its credentials, whereas SQL
                // Server refuses a login it cannot authenticate.
                w.Write(new byte[] { 0xAD, 28, 0, 1, 0x74, 0, 0, 4 });
                Name(w, "SqlServer");
                w.Write(0);
                w.Write((byte)0xFD);
                w.Write(new byte[12]);
            }
            else
                lock (db) Query(w, Encoding.Unicode.GetString(body).Substring(BitConverter.ToInt32(body, 0) / 2), database);
            byte[] p = m.ToArray();
            m.SetLength(0);
            if (smp != null)
            {
                w.Write(new byte[] { 0x53, 8, smp[2], smp[3] });
                w.Write(p.Length + 24);
                w.Write(++sent[BitConverter.ToUInt16(smp, 2)]);
                w.Write(BitConverter.ToInt32(smp, 8) + 4);
            }
            w.Write(new byte[] { 4, 1, (byte)((p.Length + 8) >> 8), (byte)(p.Length + 8), 0, 0, 1, 0 });
            w.Write(p);
            client.Write(m.ToArray(), 0, (int)m.Length);
        }
    }

    /// <summary>
    /// Called under a lock on db, so batches from all connections run one at a time, unlike SQL
    /// Server, which runs sessions concurrently.
    /// </summary>
    static void Query(BinaryWriter w, string sql, string database)
    {
        SqliteDataReader r = new SqliteCommand(sql, db).ExecuteReader();
        int n = r.FieldCount, rows = 0;
        Type[] udt = new Type[n];
        bool[] ints = new bool[n];
        w.Write((byte)0x81);
        w.Write((short)n);
        for (int i = 0; i < n; i++)
        {
            // Each column that is neither a registered type nor int gets the same text descriptor,
            // whereas SQL Server describes each column by its own type.
            string type = r.GetDataTypeName(i);
            w.Write(new byte[] { 0, 0, 0, 0, 1, 0 });
            if (types.TryGetValue(type, out udt[i]))
            {
                w.Write((byte)0xF0);
                w.Write((short)((SqlUserDefinedTypeAttribute)Attribute.GetCustomAttribute(udt[i], typeof(SqlUserDefinedTypeAttribute))).MaxByteSize);
                Name(w, database);
                Name(w, "dbo");
                Name(w, type);
                w.Write((short)udt[i].AssemblyQualifiedName.Length);
                w.Write(Encoding.Unicode.GetBytes(udt[i].AssemblyQualifiedName));
            }
            else if (ints[i] = type.ToLower() == "int")
                w.Write(new byte[] { 0x26, 4 });
            else
                w.Write(new byte[] { 0xE7, 0x40, 0x1F, 9, 4, 0xD0, 0, 0x34 });
            Name(w, r.GetName(i));
        }
        for (; r.Read(); rows++)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < n; i++)
                if (udt[i] != null)
                {
                    // As SQL Server stores it: the text through Parse, then Write.
                    MemoryStream value = new MemoryStream();
                    ((IBinarySerialize)udt[i].GetMethod("Parse").Invoke(null, new object[] { new SqlString(r.GetString(i)) })).Write(new BinaryWriter(value));
                    w.Write(value.Length);
                    w.Write((int)value.Length);
                    w.Write(value.ToArray());
                    w.Write(0);
                }
                else if (ints[i])
                {
                    w.Write((byte)4);
                    w.Write(r.GetInt32(i));
                }
                else
                {
                    byte[] text = Encoding.Unicode.GetBytes(r.GetString(i));
                    w.Write((short)text.Length);
                    w.Write(text);
                }
        }
        r.Close();
        w.Write(new byte[] { 0xFD, 0x10, 0, 0, 0 });
        w.Write((long)rows);
    }

    static void Name(BinaryWriter w, string name)
    {
        w.Write((byte)name.Length);
        w.Write(Encoding.Unicode.GetBytes(name));
    }
}
