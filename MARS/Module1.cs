/*
 * Opens one SQL Server connection to the local pubs database, then runs two queries whose readers
 * stay open together and reads one row from each.
 */
namespace MARS
{
    using Microsoft.VisualBasic.CompilerServices;
    using Microsoft.VisualBasic.Devices;
    using System;
    using System.Data.SqlClient;

    [StandardModule]
    internal sealed class Module1
    {
        [STAThread]
        public static void Main()
        {
            SqlCommand command = new SqlCommand("select * from authors", new SqlConnection("server=.;database=pubs;integrated security=sspi;multipleactiveresultsets=true"));
            SqlCommand command2 = new SqlCommand("select * from jobs", command.Connection);
            command.Connection.Open();
            SqlDataReader reader = command.ExecuteReader();
            // Succeeds while the first reader is open only because the connection string enables
            // multiple active result sets.
            SqlDataReader reader2 = command2.ExecuteReader();
            reader.Read();
            reader2.Read();
        }
    }
}
