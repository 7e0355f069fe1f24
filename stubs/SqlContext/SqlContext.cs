// Stand-in for the part of SQL Server's in-process API that StoredProcedures.Pipeline calls; its pipe writes to the console.
using System;
using System.Linq;

namespace Microsoft.SqlServer.Server
{
    public static class SqlContext
    {
        public static SqlPipe Pipe { get; } = new SqlPipe();
    }

    public class SqlPipe
    {
        public void SendResultsStart(SqlDataRecord record)
        {
            Console.WriteLine(string.Join("\t", Enumerable.Range(0, record.FieldCount).Select(record.GetName)));
        }

        public void SendResultsRow(SqlDataRecord record)
        {
            Console.WriteLine(string.Join("\t", Enumerable.Range(0, record.FieldCount).Select(record.GetValue)));
        }

        public void SendResultsEnd()
        {
        }
    }

    public class SqlProcedureAttribute : Attribute
    {
    }
}
