using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests : GameTest
{
    [Fact]
    public void SpawnerAddsARunningCopyOfItsPrefabEachTimeItIsEnabled()
    {
        Load(2);
        GameObject spawner = Find("Spawner");
        spawner.SetActive(false);
        spawner.SetActive(true);
        Engine.Run(0.1f);
        var copies = Engine.FindAll("Crate(Clone)");
        Assert.Equal(2, copies.Count);
        Assert.All(copies, c => Assert.True(c.GetComponent<Animation>().IsPlaying("Walk")));
        Assert.Empty(Engine.errors);
    }
}
