// The tutorial, 4001 to its end, played through the start by a new player.
using System.IO;
using Xunit;

public class TutorialTests
{
    /// <summary>
    /// Reads the current tutorial step from the live player's profile.
    /// </summary>
    static int Step() { return GameManager.Instance.playerActor.Profile.tutorial; }

    [Fact]
    public void ANewPlayerPlaysTheTutorialToItsEnd()
    {
        using (Play game = new Play())
        {
            game.Do("click BGCollider", "wait 3");
            // Three NextBtn pages, each followed by a 2-second wait, come before the diary line
            // checked below.
            game.Do("click NextBtn", "wait 2", "click NextBtn", "wait 2", "click NextBtn", "wait 2");
            Assert.Contains("And then, nothing.", game.Text("DiaryLabel"));
            game.Do("click NextBtn", "wait 4", "click TutorialDialog", "wait 2", "click NextBtn", "wait 2");
            Assert.Contains("Something in it may help me.", game.Text("DiaryLabel"));
            game.Do("click NextBtn", "wait 4", "click TutorialDialog");
            // The move control is held and dragged 40 along x for 2 seconds to complete the
            // movement step.
            game.Do("press MoveControl", "wait 3", "drag MoveControl 40 0", "wait 2", "release MoveControl", "wait 2");
            game.Do("click EquipGrid/1", "wait 1", "click TutorialEquipBtn", "wait 1");
            Assert.Equal(0, game.Errors);
            // The restart in mid-tutorial checks that progress resumes from the save, with the
            // lobby showing Inven.
            game.Start();
            Assert.Contains("Inven", game.Do("show Lobby_Obj"));
            game.Do("click BGCollider", "wait 3");
            game.Walk(40, 0, 2);
            game.Do("click ArmorTab", "wait 1", "click EquipGrid/2", "wait 1", "click TutorialEquipBtn", "wait 1");
            // Equipping from EquipGrid/2 on the ArmorTab must write the [Iequip] section of
            // Inven.txt on disk.
            Assert.Contains("[Iequip]\n1|3|2|", File.ReadAllText(Path.Combine(game.Save, "Inven.txt")));
            game.Do("click TutorialDialog", "wait 1");
            for (int i = 0; i < 2; i++) game.Do("press AttackControl", "drag AttackControl 40 0", "wait 2", "release AttackControl", "wait 1");
            game.Do("click TutorialDialog", "wait 1", "click TutorialDialog", "wait 1");
            game.GoTo(13.51f, 11.4f);
            game.Do("wait 1", "click NextBtn", "wait 2", "click NextBtn", "wait 2", "click TutorialDialog", "wait 1");
            game.GoTo(17.5f, 19.4f);
            game.Do("wait 3");
            Assert.Equal("Tutorial", game.Text("StageName"));
            // Twenty rounds of casts aimed alternately right and left, 40 in all, are used to
            // clear the tutorial stage.
            for (int i = 0; i < 20; i++)
                foreach (int dx in new[] { 40, -40 }) game.Do("press AttackControl", "drag AttackControl " + dx + " 0", "wait 1", "release AttackControl");
            game.Do("wait 2");
            game.GoTo(13.5f, 15.4f);
            game.Do("wait 3", "click TutorialDialog");
            Assert.Equal(0, game.Errors);
            game.Start();
            game.Do("click BGCollider", "wait 3");
            Assert.Equal("Profile\n  eff_tutorial_guide(Clone)\n", game.Do("show Profile"));
            Assert.Equal("Profile", UIManager.Instance.TutorialObjArrow.transform.parent.name);
            game.GoTo(13.51f, 19.4f);
            game.Do("wait 1", "click TutorialDialog", "click StatsMastery/Rows/5", "wait 1", "click StatsUpGradeBtn", "wait 1", "click TutorialDialog");
            game.Do("click Skill", "wait 1", "click SkillMastery/Rows/1101", "wait 1", "click SkillUpGradeBtn", "wait 2", "click ExitBtn", "wait 1");
            // The tutorial ends at step 4023, the same value that StageTests expects in a cleared
            // player's Inven.txt.
            Assert.Equal(4023, Step());
            Assert.Contains("|4023|", File.ReadAllText(Path.Combine(game.Save, "Inven.txt")));
            // Both save files are read from disk, so the stat and skill upgrades must have been
            // written out.
            Assert.Contains("\n5|2\n", File.ReadAllText(Path.Combine(game.Save, "Ability.txt")));
            Assert.Equal(0, game.Errors);
        }
    }
}
