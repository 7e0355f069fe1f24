/*
 * Table-valued function that returns an array of 30000 ints, 1 to 30000, as its enumerable. SQL
 * Server calls FillRow on each element to fill the single num column.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Threading;
using Microsoft.SqlServer.Server;
using System.Collections;

public partial class UserDefinedFunctions
{
    [SqlFunction(FillRowMethodName = "FillRow",
                 TableDefinition  = "num int")]
    public static IEnumerable Streaming()
    {
        int i;
        int[] a = new int[30000];
        for (i = 0; i < 30000; i++) a[i] = i + 1;
        return a;
    }

    public static void FillRow(Object obj, out int intCol)
    {
        intCol = (int)obj;
        // Of these values only 10000 and 20000 occur, so filling rows pauses twice.
        if (intCol == 0 || intCol == 10000 || intCol == 20000) Thread.Sleep(100000);
    }         
}
