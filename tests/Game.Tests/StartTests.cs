using Xunit;

public class StartTests
{
    [Fact]
    public void TitleTapOpensTheLobbyWithTheTutorial()
    {
        using (Play game = new Play())
        {
            Assert.Contains("Touch to start", game.Do("show TitlePanel"));
            game.Do("click BGCollider", "wait 3");
            Assert.Equal(Gloval.E_GAME_STATE.LOBBY, GameManager.Instance.eGameState);
            Assert.Equal(4001, GameManager.Instance.playerActor.Profile.tutorial);
            Assert.Equal(0, game.Exceptions);
        }
    }
}
