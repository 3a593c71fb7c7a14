using Xunit;

public class SmokeTests
{
    [Fact]
    public void BattleStarts()
    {
        InGameManager battle = TestGame.Battle();
        Assert.Equal(StateID.IdleStateID, battle.player.stateID);
    }
}
