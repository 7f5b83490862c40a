using System.IO;
using Xunit;

public class StartTests : GameTest
{
    // A new data path makes a new save at version 12; a saved one resumes at its layer.
    [Fact]
    public void NewGameIsSavedAndResumesAtItsLayer()
    {
        StartPlaying();
        Assert.Equal(12, data.dataAccount.saveFileVersion);
        GameHost.Tap(40);
        int layer = game.curLayerId;
        Assert.True(layer > 0);
        data.SaveData(true);

        GameHost.Boot();
        Assert.Equal(layer, game.curLayerId);
        Assert.Equal(0, data.activePlanetDef.defId);
    }
}
