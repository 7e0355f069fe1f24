/*
 * Stores a number with its unit as a SQL Server user-defined type: Parse and ToString convert to
 * and from text, while Write and Read keep the double and then the unit, in that order.
 */
using System;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using Microsoft.SqlServer.Server;

namespace Dimensions
{
    /// <summary>
    /// A linear dimension: a number and its unit, written as text such as "12 in" or "2.5 ft".
    /// </summary>
    [Serializable, SqlUserDefinedType(Format.UserDefined, MaxByteSize = 64)]
    public class LDim : IBinarySerialize
    {
        double value;
        string unit;

        public static LDim Parse(SqlString s)
        {
            string[] parts = s.Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Runs of spaces are dropped, so "2.5  ft" still parses, while "12" or "1 2 in" throw.
            if (parts.Length != 2) throw new FormatException(s.Value);
            // The invariant culture reads a dot as the decimal mark in any locale.
            return new LDim { value = double.Parse(parts[0], CultureInfo.InvariantCulture), unit = parts[1] };
        }

        public override string ToString()
        {
            return value.ToString(CultureInfo.InvariantCulture) + " " + unit;
        }

        public void Read(BinaryReader r)
        {
            value = r.ReadDouble();
            unit = r.ReadString();
        }

        public void Write(BinaryWriter w)
        {
            w.Write(value);
            w.Write(unit);
        }
    }
}
