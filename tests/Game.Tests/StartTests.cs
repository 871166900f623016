// The start, the title and the HUD, played through the start.
using Xunit;

public class StartTests
{
    [Fact]
    public void TitleTapOpensTheLobbyWithTheTutorial()
    {
        using (Play game = new Play())
        {
            Assert.Contains("Touch to start", game.Do("show TitlePanel"));
            // A bare click with no target makes Do return a message containing "needs" instead of
            // acting.
            Assert.Contains("needs", game.Do("click"));
            game.Do("click BGCollider", "wait 3");
            Assert.Equal(Gloval.E_GAME_STATE.LOBBY, GameManager.Instance.eGameState);
            // A new player enters the lobby at tutorial step 4001.
            Assert.Equal(4001, GameManager.Instance.playerActor.Profile.tutorial);
            Assert.Equal(0, game.Errors);
        }
    }
}

public class HudTests
{
    [Fact]
    public void PauseStopsGameTimeAndTheSoundSwitchIsSaved()
    {
        using (Play game = new Play())
        {
            game.Do("click BGCollider", "wait 3");
            string hud = game.Do("show UIManager");
            // The HUD dump shows the starting Gold of 100 and Key of 0.
            Assert.Contains("Gold \"100\"", hud);
            Assert.Contains("Key \"0\"", hud);

            game.Do("click PauseBtn");
            float paused = UnityEngine.Time.time;
            game.Do("wait 1");
            // Time.time must not advance during the 1-second wait while paused.
            Assert.Equal(paused, UnityEngine.Time.time);
            game.Do("click ReplayBtn", "wait 1");
            // The 0.9 bound leaves tolerance for a 1-second wait after resuming.
            Assert.True(UnityEngine.Time.time > paused + 0.9f);

            game.Do("click Sound");
            Assert.Equal(0f, UnityEngine.AudioListener.volume);
            // After a restart the volume is still 0, which shows that the sound switch was saved.
            game.Start();
            Assert.Equal(0f, UnityEngine.AudioListener.volume);
            game.Do("click BGCollider", "wait 3", "click Sound");
            // Clicking Sound again sets the volume back to 1.
            Assert.Equal(1f, UnityEngine.AudioListener.volume);
            Assert.Equal(0, game.Errors);
        }
    }
}
