/*
 * Computes a factorial-like product of x, x-1, x-2 and so on, exposed to SQL Server as a CLR
 * scalar function.
 */
using System.Data.SqlClient; 
using System.Data.SqlTypes; 
using Microsoft.SqlServer.Server; 
 
public partial class UserDefinedFunctions 
{ 
     [Microsoft.SqlServer.Server.SqlFunction] 
    public static double FactClr(double x) 
    { 
        double a = 1; 
        // An x of 1 or less returns 1; a fractional x such as 3.5 gives 3.5*2.5*1.5.
        while (x > 1) 
        { 
            a *= x; 
            x--; 
        } 
        return a; 
    } 
} 
