using System;
using System.Data.SqlClient;
using Dimensions;

namespace UseLDimOnClient
{
    class Program
    {
        static void Main(string[] args)
        {
            using (SqlConnection cnn = new SqlConnection("server=.;integrated security=true;database=pubs"))
            {
                using (SqlCommand cmd = new SqlCommand("select id, length from dbo.tiles", cnn))
                {
                    cnn.Open();

                    // First pass prints each row's id and length as the provider returns them.
                    SqlDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read()) Console.WriteLine("{0} {1}", rdr["id"], rdr["length"]);
                    // Schema rows follow the select list, so Rows[1] describes the length column;
                    // this loop prints every schema attribute of that column.
                    System.Data.DataTable tbl = rdr.GetSchemaTable();
                    for (int ii = 0; ii < tbl.Columns.Count; ++ii)
                        Console.WriteLine("{0} {1}", tbl.Columns[ii].ColumnName, tbl.Rows[1][ii]);
                    // The reader must be closed before the command is executed again, because the
                    // connection allows only one open reader at a time.
                    rdr.Close();

                    rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        // Casting the value to LDim relies on the provider returning the column as
                        // an LDim object.
                        LDim len = (LDim)rdr["length"];
                        Console.WriteLine("{0} {1}", rdr["id"], len);
                    }
                    rdr.Close();

                    rdr = cmd.ExecuteReader();
                    {
                        // One LDim instance is reused for every row.
                        LDim len = new LDim();
                        System.Data.SqlTypes.SqlBytes bytes;
                        while (rdr.Read())
                        {
                            bytes = rdr.GetSqlBytes(1);
                            // LDim.Read gets the column's raw serialized bytes through a
                            // BinaryReader.
                            len.Read(new System.IO.BinaryReader(bytes.Stream));
                            Console.WriteLine(len);
                        }
                    }
                }
            }
        }
    }
}
