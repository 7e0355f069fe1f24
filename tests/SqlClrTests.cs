using System;
using System.Data.SqlTypes;
using System.IO;
using Dimensions;
using Xunit;

public class SqlClrTests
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
}
