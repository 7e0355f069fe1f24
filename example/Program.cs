// Stand-in for SQL Server's part: runs the CLR routine named on the command line, printing its result.
using System;

class Program
{
    static void Main(string[] args)
    {
        switch (args[0])
        {
            case "FactClr":
                Console.WriteLine(UserDefinedFunctions.FactClr(double.Parse(args[1])));
                break;
            case "Streaming":
                foreach (object row in UserDefinedFunctions.Streaming())
                {
                    UserDefinedFunctions.FillRow(row, out int num);
                    Console.WriteLine(num);
                }
                break;
            case "Pipeline":
                StoredProcedures.Pipeline();
                break;
        }
    }
}
