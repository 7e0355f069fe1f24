/*
 * Tests the CLR code in process, round-tripping LDim through its stored bytes and calling FactClr,
 * Streaming with FillRow, and Pipeline directly. The MARS and UseLDimOnClient assemblies are
 * loaded and their entry points run, and console output is captured and compared.
 */
using System;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Reflection;
using Dimensions;
using Xunit;

public class Tests
{
    [Fact]
    public void LDimTextSurvivesItsStoredBytesAndMalformedTextIsRefused()
    {
        MemoryStream stored = new MemoryStream();
        LDim.Parse(new SqlString("2.5 ft")).Write(new BinaryWriter(stored));
        LDim len = new LDim();
        len.Read(new BinaryReader(new MemoryStream(stored.ToArray())));
        Assert.Equal("2.5 ft", len.ToString());
        Assert.Throws<FormatException>(() => LDim.Parse(new SqlString("12")));
        Assert.Throws<FormatException>(() => LDim.Parse(new SqlString("twelve in")));
    }

    [Fact]
    public void FactClrMultipliesDownWhileAboveOne()
    {
        Assert.Equal(120, UserDefinedFunctions.FactClr(5));
        // A non-integer input steps down by one while above one, so 3.5 gives 3.5 × 2.5 × 1.5, and
        // 0 gives the empty product 1.
        Assert.Equal(3.5 * 2.5 * 1.5, UserDefinedFunctions.FactClr(3.5));
        Assert.Equal(1, UserDefinedFunctions.FactClr(0));
    }

    [Fact]
    public void StreamingYieldsOneToThirtyThousandAndFillRowGivesEachAsNum()
    {
        int[] values = UserDefinedFunctions.Streaming().Cast<int>().ToArray();
        Assert.Equal(Enumerable.Range(1, 30000), values);
        // values[41] is 42, the 42nd element of a range that starts at 1.
        UserDefinedFunctions.FillRow(values[41], out int num);
        Assert.Equal(42, num);
    }

    [Fact]
    public void PipelineSendsTenThousandHelloRowsThenTwentyThousandFortyTwoRows()
    {
        StringWriter console = new StringWriter();
        Console.SetOut(console);
        StoredProcedures.Pipeline();
        Assert.Equal("colname\n" + string.Concat(Enumerable.Repeat("Hello\n", 10000)) + "colname1\n" + string.Concat(Enumerable.Repeat("42\n", 20000)), console.ToString());
    }

    [Fact]
    public void MarsReadsWithBothReadersOpenOnOneConnection()
    {
        // Passing null for the arguments suits only an entry point with no parameters, and the
        // test passes if nothing throws.
        Assembly.Load("MARS").EntryPoint.Invoke(null, null);
    }

    [Fact]
    public void UseLDimOnClientPrintsEveryTileInEachPassAndTheLengthSchema()
    {
        StringWriter console = new StringWriter();
        Console.SetOut(console);
        Assembly.Load("UseLDimOnClient").EntryPoint.Invoke(null, new object[] { new string[0] });
        string[] lines = console.ToString().Split('\n');
        string[] tiles = { "1 12 in", "2 2.5 ft", "3 30 cm" };
        Assert.Equal(tiles, lines.Take(3));
        Assert.Contains("UdtAssemblyQualifiedName " + typeof(LDim).AssemblyQualifiedName, lines);
        // The last seven lines are the three tiles again, then the three bare lengths, then the
        // empty string after the final newline.
        Assert.Equal(tiles.Concat(new[] { "12 in", "2.5 ft", "30 cm", "" }), lines.Skip(lines.Length - 7));
    }
}
