/*
 * Streams two result sets to the caller through the SqlContext pipe, reusing one record for every
 * row of each set. The first set sends 10000 rows of "Hello" and then pauses before ending. The
 * second sends 20000 rows of 42 in two batches with pauses between them, and pauses again after
 * the set ends.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Microsoft.SqlServer.Server;
using System.Threading;

public class StoredProcedures
{
    [Microsoft.SqlServer.Server.SqlProcedure]
    public static void Pipeline()
    {
        SqlMetaData[] columns = new SqlMetaData[1];
        columns[0] = new SqlMetaData("colname", SqlDbType.NVarChar, 5);

        SqlDataRecord record = new SqlDataRecord(columns);
        record.SetSqlString(0, "Hello");

        SqlPipe pipe = SqlContext.Pipe;
        // The record's metadata becomes the result-set schema, and every row sent until
        // SendResultsEnd must match it.
        pipe.SendResultsStart(record);

        int i;
        for (i = 0; i < 10000; i++) pipe.SendResultsRow(record);

        Thread.Sleep(10000);
        pipe.SendResultsEnd();
        
        // Fresh metadata is needed because the second result set has a different column name and
        // type.
        columns = new SqlMetaData[1];
        columns[0] = new SqlMetaData("colname1", SqlDbType.Int);

        record = new SqlDataRecord(columns);

        pipe.SendResultsStart(record);
        record.SetSqlInt32(0, 42);
        for (i = 0; i < 10000; i++) pipe.SendResultsRow(record);

        Thread.Sleep(10000);
        for (i = 0; i < 10000; i++) pipe.SendResultsRow(record);
        
        Thread.Sleep(10000);

        pipe.SendResultsEnd();

        Thread.Sleep(10000);
    }
};
