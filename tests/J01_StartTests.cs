using UnityEngine;
using Xunit;

public class J01_StartTests : GameTest
{
    [Fact]
    public void J01_Start()
    {
        Start();
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal("Sounds / On", Text("soundLabel"));
        Assert.Equal("1", Text("levelNumber"));
        Assert.Empty(Host.Errors);
    }
}
