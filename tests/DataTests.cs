using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
    [Fact]
    public void CoinsAndMissionsStore()
    {
        GameDataManager data = GameDataManager.Instance;
        Assert.Equal(100, data.UpdateUserCoin(100));
        Assert.Equal(-1, data.UpdateUserCoin(-150));
        Assert.Equal(100, data.GetUserCoin());
        Assert.Equal(0, data.UpdateUserCoin(-100));
        Assert.Equal(1, data.UpdateMission());
        data.UnLockAllMission();
        Assert.Equal(10, data.GetMission());
    }
}
