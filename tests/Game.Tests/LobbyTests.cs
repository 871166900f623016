// The lobby screens, played through the start by a player past the tutorial.
using System.IO;
using Xunit;

/// <summary>
/// Each test plays a past-tutorial save through GameHost events and ends by checking that no error
/// was logged since the last Start.
/// </summary>
public class LobbyTests
{
    /// <summary>
    /// Reads the profile from the player actor the game loaded, so it reflects what the screens
    /// changed.
    /// </summary>
    static IProfileDTO Profile() { return GameManager.Instance.playerActor.Profile; }

    [Fact]
    public void TheBagEquipsAnItemAndSellsAnother()
    {
        using (Play game = new Play(true))
        {
            string inven = Path.Combine(game.Save, "Inven.txt");
            // Puts an extra inventory row, with id 4, just ahead of the [Iarmor] header, so that
            // it closes the section before it. Equipping grid entry 4 later refers to this row.
            File.WriteAllText(inven, File.ReadAllText(inven).Replace("[Iarmor]", "4|13010201|5|1|-1|0|-1|0|110100001|1|-1\n[Iarmor]"));
            game.Start();
            // Clicks BGCollider and waits 3 seconds before any stick input, as every lobby test
            // here does.
            game.Do("click BGCollider", "wait 3");
            game.Walk(40, 0, 1.5f);
            game.Do("click EquipGrid/4", "click EquipBtn", "wait 0.5");
            // The axe's model is expected under the armor model's WeaponR node, which shows that
            // the equip took effect on the character as well as in the save.
            Assert.NotNull(GameManager.Instance.playerActor.transform.Find("armor_a0(Clone)/WeaponR/axe_a0(Clone)"));
            Assert.Contains("[Iequip]\n4|", File.ReadAllText(inven));

            // Selling grid entry 1 is expected to give 110 gold and to remove its row from the
            // save.
            game.Do("click EquipGrid/1", "click SellBtn", "click PriceBtn", "wait 0.5");
            Assert.Equal(110, Profile().Gold);
            Assert.DoesNotContain("\n1|13010101|", File.ReadAllText(inven));

            game.Walk(-40, 0, 1.5f);
            // The flag is set only after the first walk back left. It must then survive a walk
            // right and back again.
            InGameManager.Instance.ShopExclusiveState = true;
            game.Walk(40, 0, 1.5f);
            game.Walk(-40, 0, 1.5f);
            Assert.True(InGameManager.Instance.ShopExclusiveState);
            // Errors counts the Debug errors logged since the last Start.
            Assert.Equal(0, game.Errors);
        }
    }

    [Fact]
    public void TheProfileLevelsAStatAndASkillAndAVideoPaysWhereAPurchaseDoesNot()
    {
        using (Play game = new Play(true))
        {
            game.Do("click BGCollider", "wait 3");
            game.Walk(0, 40, 1.5f);
            game.Do("click StatsMastery/Rows/5", "click StatsUpGradeBtn");
            // Gold goes from 80 to 50 between the two stat upgrades, so the second level costs 30.
            // The skill upgrade after it costs 40.
            Assert.Equal(80, Profile().Gold);
            game.Do("click StatsMastery/Rows/5", "click StatsUpGradeBtn");
            Assert.Equal(50, Profile().Gold);
            game.Do("click Skill", "click SkillMastery/Rows/1101", "click SkillUpGradeBtn");
            Assert.Equal(10, Profile().Gold);
            Assert.Contains("\n5|4\n", File.ReadAllText(Path.Combine(game.Save, "Ability.txt")));
            Assert.Contains("\n1101|3\n", File.ReadAllText(Path.Combine(game.Save, "Ability.txt")));

            game.Do("click SkillMastery/Rows/1102");
            // The confirm panel for skill 1102 must offer the video button.
            Assert.Contains("ADSkillBillingBtn", game.Do("show SkillConfirm"));
            game.Do("click InAppSkillBillingBtn");
            // The in-app purchase leaves gold unchanged at 10, while the video adds 50. The Gold
            // label must show the same 60 as the profile.
            Assert.Equal(10, Profile().Gold);
            game.Do("click ADSkillBillingBtn");
            Assert.Equal(60, Profile().Gold);
            Assert.Equal("60", game.Text("Gold"));
            Assert.Equal(0, game.Errors);
        }
    }

    [Fact]
    public void TheShopStageRollsItsStockAndSellsItForGold()
    {
        using (Play game = new Play(true))
        {
            game.Do("click BGCollider", "wait 3");
            Profile().StageFlag = 1;
            int interstitials = 0;
            System.Action<string> print = UnityEngine.Debug.Output;
            // Wraps the current printer so that log lines still pass through while interstitial
            // lines are counted. The printer is put back before the asserts.
            UnityEngine.Debug.Output = line => { if (line == "Interstitial shown") interstitials++; print(line); };
            // With StageFlag 1, this diagonal walk is expected to enter the Merchant stage and to
            // show exactly one interstitial.
            game.Walk(70, 70, 2.5f);
            game.Do("wait 2");
            UnityEngine.Debug.Output = print;
            Assert.Equal(1, interstitials);
            Assert.Equal("Merchant", game.Text("StageName"));
            game.Walk(0, -100, 1);
            Assert.NotNull(GameHost.Find("Shop(Clone)"));
            Assert.Equal(3, InGameManager.Instance.ShopStagedto.ShopItemList[0].ItemList.Count);
            int owned = InvenWeaponManager._getList().Count;
            game.Do("click ShopList/0", "click BuyBtn");
            Assert.Equal(50, Profile().Gold);
            // The purchase costs the weapon's price, leaving 50 gold, and adds exactly one weapon
            // to the inventory.
            Assert.Equal(owned + 1, InvenWeaponManager._getList().Count);

            game.Walk(0, 100, 2);
            InGameManager.Instance.ShopExclusiveState = true;
            game.Walk(0, -100, 2);
            game.Walk(0, 100, 2);
            Assert.True(InGameManager.Instance.ShopExclusiveState);
            Assert.Equal(0, game.Errors);
        }
    }
}

public class DiaryTests
{
    [Fact]
    public void TheDiaryPlaysAnEpisodeSwitchesTheSoundAndShowsStatistics()
    {
        using (Play game = new Play(true))
        {
            game.Do("click BGCollider", "wait 3");
            game.Walk(0, -40, 1.5f);
            Assert.Contains("EPISODE I", game.Do("show DiaryPanel"));
            game.Do("click DQuestGrid/1", "click DiaryViewBtn", "wait 1");
            string first = game.Text("DiaryLabel");
            Assert.NotEqual("", first);
            game.Do("click SkipBtn", "wait 1", "click NextBtn", "wait 2");
            Assert.Contains("And then, nothing.", game.Text("DiaryLabel"));
            game.Do("click Option", "click SOUND", "click Statstic", "wait 0.5");
            // After SOUND is clicked, the second field of the [Doption] row must read 1.
            Assert.Contains("[Doption]\n0|1|", File.ReadAllText(Path.Combine(game.Save, "Diary.txt")));
            Assert.Contains("KILL ENEMYS", game.Do("show STATSTICGrid"));

            // Restarts on the same save. A second SOUND click must turn that field back to 0,
            // which shows that the option was read back from the file.
            game.Start();
            game.Do("click BGCollider", "wait 3");
            game.Walk(0, -40, 1.5f);
            game.Do("click Option", "click SOUND");
            Assert.Contains("[Doption]\n0|0|", File.ReadAllText(Path.Combine(game.Save, "Diary.txt")));
            Assert.Equal(0, game.Errors);
        }
    }
}
