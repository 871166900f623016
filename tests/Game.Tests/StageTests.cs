// The stages, played through the start by a player past the tutorial.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests
{
    /// <summary>
    /// Re-reads the profile through GameManager.Instance on every call, so after play or a reload
    /// it reflects whichever playerActor is current.
    /// </summary>
    static IProfileDTO Profile() { return GameManager.Instance.playerActor.Profile; }

    [Fact]
    public void ABattleStageLoadsFightsDropsAndClearsToTheShop()
    {
        using (Play game = new Play(true))
        {
            // Clicking BGCollider and waiting 3 seconds reaches the lobby; StartTests asserts the
            // LOBBY state after the same two steps.
            game.Do("click BGCollider", "wait 3");
            game.Walk(70, 70, 2.5f);
            game.Do("wait 2");
            Assert.Equal("Dungeon 1", game.Text("StageName"));
            Assert.Equal("bgm_battle_1", Camera.main.GetComponent<AudioSource>().clip.name);
            // The 9-second wait gives enemies time to spawn before the test asserts that at least
            // one exists.
            game.Do("wait 9");
            Assert.NotEmpty(Object.FindObjectsOfType<EnemyActor>());

            // Gold and mana are read before the attack so the later assertions compare against
            // these values.
            long gold = Profile().Gold;
            float mana = GameManager.Instance.playerActor.CurrentManaPoint;
            game.Do("press AttackControl", "drag AttackControl 60 0", "wait 0.4");
            Assert.True(GameManager.Instance.playerActor.CurrentManaPoint < mana);
            Assert.NotNull(GameManager.Instance.playerActor.transform.Find("eff_skill_melee(Clone)"));
            game.Do("release AttackControl");

            game.Fight(3);
            Assert.Contains("boss_gauge", game.Do("show BOSSHP"));
            HighEnemyActor boss = Object.FindObjectsOfType<HighEnemyActor>()[0];
            // The boss's listDropItem must hold exactly as many EXP-type drops as its Drop_Exp
            // value; for example, Drop_Exp 5 needs five entries whose DropItemType is E_EXP.
            Assert.Equal(boss.EstateDto.Drop_Exp, boss.listDropItem.Count(d => d.GetComponent<DropItemProperty>().DropItemType == (int)Gloval.e_ItemType.E_EXP));
            game.Fight(11);
            game.Do("wait 2");
            // After the second fight and a 2-second settle, the diary's KillEnemy count must equal
            // the stage total, so every enemy in the stage was counted once.
            Assert.Equal(EnemyPathManager.Instance.StageTotalCount, DiaryStaticsManager._GetStastics().KillEnemy);
            Assert.True(Profile().Gold > gold);
            // Either check passing is enough, because a level-up can leave CurExp at 0.
            Assert.True(Profile().CurExp > 0 || Profile().Level > 1);
            Assert.Equal(2, Profile().CurStage);
            // The file is read from disk, so clearing the stage must already have written
            // Inven.txt.
            Assert.Contains("|2|1|1|4023|", File.ReadAllText(Path.Combine(game.Save, "Inven.txt")));

            // Walking the opposite diagonal from the stage entry leads to the Merchant stage.
            game.Walk(-70, -70, 3);
            game.Do("wait 2");
            Assert.Equal("Merchant", game.Text("StageName"));
            Assert.Contains("Shop_Obj", game.Do("show Shop_a0"));
            Assert.Equal(0, game.Errors);
        }
    }

    // A bolt flies on through the next cast, a chain is as long wherever it is cast, a guided bolt outlives a dying boss.
    [Fact]
    public void SkillBoltsFlyOnChainsKeepTheirLengthAndGuidedBoltsOutliveTheirTarget()
    {
        using (Play game = new Play(true))
        {
            // The untouched text is kept in saved, so each variant below is made from the original
            // save rather than from an earlier rewrite.
            string inven = Path.Combine(game.Save, "Inven.txt"), saved = File.ReadAllText(inven);
            File.WriteAllText(inven, saved.Replace("110100001", "120100001"));
            // Start runs after each file edit so that the game loads the rewritten save.
            game.Start();
            game.Do("click BGCollider", "wait 3", "press AttackControl", "drag AttackControl 60 0", "wait 0.5", "release AttackControl");
            Transform bolt = GameObject.Find("eff_skill_direction(Clone)").transform;
            Vector3 from = bolt.position;
            game.Do("wait 0.5", "press AttackControl", "drag AttackControl 60 0", "wait 0.7", "release AttackControl");
            // The bolt captured from the first cast must have kept moving more than 8 units while
            // the second cast ran.
            Assert.True(Vector3.Distance(from, bolt.position) > 8);
            game.Do("wait 0.5");

            File.WriteAllText(inven, saved.Replace("110100001", "130100001"));
            game.Start();
            game.Do("click BGCollider", "wait 3");
            float[] lengths = new float[2];
            for (int i = 0; i < 2; i++)
            {
                game.Do("press AttackControl", "drag AttackControl 60 0", "wait 0.4", "release AttackControl");
                lengths[i] = GameObject.Find("eff_skill_chain(Clone)").transform.localScale.z;
                // The player walks between the two casts, so equal localScale.z values show that
                // the chain length does not depend on where it is cast.
                game.Walk(-40, 0, 1);
            }
            Assert.Equal(lengths[0], lengths[1]);

            File.WriteAllText(inven, saved.Replace("110100001", "130200001"));
            game.Start();
            game.Do("click BGCollider", "wait 3");
            game.Walk(70, 70, 2.5f);
            PlayerActor hero = GameManager.Instance.playerActor;
            HighEnemyActor boss = null;
            // The loop allows up to 200 half-second waits, which is 100 seconds, for the boss to
            // exist with its AI started.
            for (int i = 0; i < 200 && (null == boss || !boss.StateFSM.isStartAi); i++)
            {
                game.Do("wait 0.5");
                boss = Object.FindObjectsOfType<HighEnemyActor>().FirstOrDefault();
                // Each enemy whose AI has started is killed outright by repeated GeneralDamage
                // calls.
                foreach (EnemyActor enemy in Object.FindObjectsOfType<EnemyActor>().Where(e => e.StateFSM.isStartAi))
                    while (!enemy.IsDead) enemy.GeneralDamage(hero);
            }
            // The cast is held for 0.35 seconds and the boss is killed before release, so the
            // guided bolt is in flight when its target dies.
            game.Do("press AttackControl", "drag AttackControl 60 0", "wait 0.35");
            while (!boss.IsDead) boss.GeneralDamage(hero);
            game.Do("wait 0.5", "release AttackControl", "wait 1");
            Assert.Equal(0, game.Errors);
        }
    }

    [Fact]
    public void DyingShowsTheDieScreenAndHomeReloadsTheLobby()
    {
        using (Play game = new Play(true))
        {
            game.Do("click BGCollider", "wait 3");
            game.Walk(70, 70, 2.5f);
            game.Do("wait 40");
            Assert.True(GameManager.Instance.playerActor.IsDead);
            Assert.Equal(0, DiaryStaticsManager._GetStastics().KillEnemy);
            game.Do("click DieTexture", "wait 1");
            Assert.Equal("LOBBY", game.Text("StageName"));
            Assert.NotNull(GameObject.Find("Lobby_a0"));
            Assert.Equal(0, game.Errors);
        }
    }
}

public class ChestStageTests
{
    [Fact]
    public void AChestShowsItsCostAndOpensWithKeysFromAVideoNotFromAPurchase()
    {
        using (Play game = new Play(true))
        {
            game.Do("click BGCollider", "wait 3");
            // StageFlag is set before the walk, so the stage entered next is the Treasure Room.
            GameManager.Instance.playerActor.Profile.StageFlag = 3;
            game.Walk(70, 70, 2.5f);
            game.Do("wait 2");
            Assert.Equal("Treasure Room", game.Text("StageName"));
            game.Walk(0, 100, 1);
            // With no keys the ad button is shown and the open button is not.
            Assert.NotNull(GameHost.Find("ADBtn"));
            Assert.Null(GameHost.Find("OpenBtn"));

            game.Do("click InAppBtn");
            // The purchase button leaves Key at 0, so only the video grants keys.
            Assert.Equal(0, GameManager.Instance.playerActor.Profile.Key);
            game.Do("click ADBtn", "wait 0.5");
            // The key count after the video is read back rather than assumed, because only at
            // least one key is required.
            long keys = GameManager.Instance.playerActor.Profile.Key;
            Assert.True(keys >= 1);
            Assert.Equal("1", game.Text("CostKey"));
            game.Do("click OpenBtn", "wait 1.5");
            // Opening costs exactly one key, matching the CostKey label of 1.
            Assert.Equal(keys - 1, GameManager.Instance.playerActor.Profile.Key);
            // Only the part of Inven.txt before the [Iequip] section is searched.
            Assert.Contains("|1\n", File.ReadAllText(Path.Combine(game.Save, "Inven.txt")).Split("[Iequip]")[0]);
            Assert.Equal(0, game.Errors);
        }
    }
}
