// The rules the jobs rest on, computed by the game's managers from the shipped tables and saves.
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// Reads profile 0 straight from InvenProfileManager's list rather than from the player actor.
    /// </summary>
    static IProfileDTO Profile() { return InvenProfileManager._getOne(InvenProfileManager._getList(), 0); }

    // Keys and items owned, gold counting as one: a chest's reward adds exactly one of them.
    static long Wealth()
    {
        // Gold adds 1 only above 100. For example, with 3 keys, 100 gold and one item of each of
        // the five kinds, the total is 3+0+5=8. Paying 3 keys for a chest whose gold reward lifts
        // gold to 130 gives 0+1+5=6, which is 8−3+1.
        return Profile().Key + (Profile().Gold > 100 ? 1 : 0) + InvenWeaponManager._getList().Count + InvenArmorManager._getList().Count
            + InvenFaceManager._getList().Count + InvenAmuletManager._getList().Count + InvenRingManager._getList().Count;
    }

    [Fact]
    public void AbilityLevelUpsChargeTheirCostRaiseItAndAreReadBack()
    {
        using (Play game = new Play())
        {
            Dictionary<long, AStatsDTO> stats = AbilityStatsManager._getList();
            int cost = stats[5].Cost;
            // Setting StatsUpgrade to 99 makes this level-up the 100th, which must log
            // ACH_STATS_100 and double the stat's cost.
            DiaryStaticsManager._GetStastics().StatsUpgrade = 99;
            Assert.Contains("Achievement ACH_STATS_100 ", Play.Logged(() => AbilityStatsManager._StatsLevelUp(stats, 5)));
            Assert.Equal(cost * 2, stats[5].Cost);

            Dictionary<long, AWeaponDTO> skills = AbilityWeaponManager._getList();
            Profile().Gold = skills[1101].Cost - 1;
            // With one gold short, the skill level-up returns -1 and the level stays at 1.
            Assert.Equal(-1, AbilityWeaponManager._SkillLevelUp(skills, 1101));
            Assert.Equal(1, skills[1101].Level);

            game.Start();
            Assert.Equal(2, AbilityStatsManager._getList()[5].Level);
            Assert.Equal(cost * 2, AbilityStatsManager._getList()[5].Cost);
            // After the restart, the saved level 2 and the doubled cost are read back. A new
            // player's 100 gold is charged only for the stat, not the gold set before the refused
            // skill upgrade.
            Assert.Equal(100 - cost, Profile().Gold);
        }
    }

    [Fact]
    public void StagesCycleBattleShopBattleChestAfterTheTutorial()
    {
        using (Play game = new Play())
        {
            // Before the tutorial is finished the stage type is 4.
            Assert.Equal(4, PortalManager._Init().StageType);
            Profile().tutorial = 4023;
            List<int> types = new List<int>();
            for (int i = 0; i < 4; i++)
            {
                types.Add(PortalManager._Init().StageType);
                // StageFlag is raised after each battle (type 1). Traced: flag 0 gives 1, then
                // flag 1 gives 3, then 1 again, then flag 2 gives 2.
                if (types[i] == 1) Profile().StageFlag++;
            }
            Assert.Equal(new[] { 1, 3, 1, 2 }, types);
        }
    }

    [Fact]
    public void FinishingAStageAdvancesItAndDeathStepsBack()
    {
        using (Play game = new Play())
        {
            IProfileDTO p = Profile();
            p.tutorial = 4023;
            p.CurStage = 5;
            long theme = p.CurTheme, level = p.StageLevel, gold = p.Gold;
            // From stage 5, a won result (Result 1) moves to the next theme, resets the stage to
            // 1, raises StageLevel and adds the gold and kills.
            BattleStageManager._Finish(new BattleResultDTO { Result = 1, GetGold = 30, GetKey = 1, GetExp = 5, KillCount = 4 });
            Assert.Equal(theme + 1, Profile().CurTheme);
            Assert.Equal(1, Profile().CurStage);
            Assert.Equal(level + 1, Profile().StageLevel);
            Assert.Equal(gold + 30, Profile().Gold);
            Assert.Equal(4, DiaryStaticsManager._GetStastics().KillEnemy);

            // A Result 2 takes StageLevel back down by one, but the theme gained earlier is still
            // there after the restart.
            BattleStageManager._Finish(new BattleResultDTO { Result = 2 });
            Assert.Equal(level, Profile().StageLevel);
            game.Start();
            Assert.Equal(theme + 1, Profile().CurTheme);
        }
    }

    [Fact]
    public void ALevelUpPaysGoldAndRaisesTheExpNeeded()
    {
        using (Play game = new Play())
        {
            IProfileDTO p = Profile();
            long level = p.Level, gold = p.Gold, maxExp = p.MaxExp;
            p.StageLevel = 3;
            p.CurExp = maxExp;
            // With StageLevel 3 and CurExp at MaxExp, a level-up is expected to pay 200 gold,
            // raise MaxExp by 25 and reset CurExp to 0.
            AbilityStatsManager._ProfileLevelUp();
            Assert.Equal(level + 1, Profile().Level);
            Assert.Equal(gold + 200, Profile().Gold);
            Assert.Equal(maxExp + 25, Profile().MaxExp);
            Assert.Equal(0, Profile().CurExp);
        }
    }

    [Fact]
    public void EnemiesGrowWithProgressAndHitsFollowAttackLessDefence()
    {
        using (Play game = new Play(true))
        {
            game.Do("click BGCollider", "wait 3");
            // The same diagonal walk, with the StageFlag the save holds, enters a battle. The
            // 11-second wait lets its enemies appear.
            game.Walk(70, 70, 2.5f);
            game.Do("wait 11");
            EnemyActor pushed = UnityEngine.Object.FindObjectsOfType<EnemyActor>().First(e => !e.IsDead && !e.IsCondition);
            UnityEngine.Vector3 from = pushed.transform.position;
            PlayerActor hero = GameManager.Instance.playerActor;
            // The hero's condition fields are set before the enemy enters E_CONDITION. The push
            // must then move it between 0.5 and 3 units within 0.3 s.
            hero.eCondition = Gloval.E_CONDITION.E_KNOCKBACK;
            hero.ConditionDuration = 160;
            pushed.IsCondition = true;
            pushed.StateFSM.ChangeState(FSMState.E_FSMState.E_CONDITION);
            game.Do("wait 0.3");
            Assert.InRange(UnityEngine.Vector3.Distance(from, pushed.transform.position), 0.5f, 3f);

            // Once the boss is up, every enemy is; meanwhile no hit reaches the hero.
            hero.GetComponentInChildren<PlayerBodyCollider>().GetComponent<UnityEngine.SphereCollider>().enabled = false;
            HighEnemyActor boss = UnityEngine.Object.FindObjectsOfType<HighEnemyActor>()[0];
            // Polls in 0.1 s steps for at most 15 s until the boss's AI has started.
            for (int i = 0; i < 150 && !boss.StateFSM.isStartAi; i++) game.Do("wait 0.1");
            EnemyActor dash = UnityEngine.Object.FindObjectsOfType<EnemyActor>().First(e => e != pushed && e.EnemyAtkType == Gloval.e_EnemyType.E_DASH);
            EnemyActor[] others = UnityEngine.Object.FindObjectsOfType<EnemyActor>().Where(e => e != pushed && e != dash).ToArray();

            // An enemy that has lost its target still dies; one in the deathing state is removed after its effect.
            others[0].StateFSM.TargetPlayer = null;
            others[0].CurrentLifePoint = 1;
            others[0].GeneralDamage(hero);
            others[1].StateFSM.ChangeState(FSMState.E_FSMState.E_DEATHING);
            game.Do("wait 3");
            // Destroyed objects compare equal to null through Unity's overloaded ==.
            Assert.True(others[0] == null && others[1] == null);

            // The wave's last kill counts every enemy of the stage.
            EnemyPathManager.Instance.OnceWaveCount = 1;
            others[2].CurrentLifePoint = 1;
            others[2].GeneralDamage(hero);
            // With OnceWaveCount at 1, this kill is the wave's last.
            Assert.Equal(EnemyPathManager.Instance.StageTotalCount, DiaryStaticsManager._GetStastics().KillEnemy);

            // A dash enemy far away dashes, then goes on at its own speed.
            dash.transform.position = hero.transform.position + new UnityEngine.Vector3(30, 0, 0);
            dash.StateFSM.ChangeState(FSMState.E_FSMState.E_ENEMY_DASH);
            for (int i = 0; i < 80; i++)
            {
                game.Do("wait 0.1");
                // Samples the speed every 0.1 s for 8 s. It may only ever be 1 or the enemy's own
                // dash speed.
                Assert.Contains(dash.StateFSM.FSMDashSpeed, new[] { 1f, dash.OriginDashSpeed });
            }

            // The boss: slowed it is slower; a second knockback while the first pushes lets it go on; without a target, as the wave's last, it still dies.
            float speed = boss.HighEnemyMoveSpeed;
            hero.eCondition = Gloval.E_CONDITION.E_SLOW;
            boss.StateFSM.ChangeState(FSMState.E_FSMState.E_CONDITION);
            Assert.True(boss.HighEnemyMoveSpeed < speed);
            hero.eCondition = Gloval.E_CONDITION.E_KNOCKBACK;
            boss.StateFSM.ChangeState(FSMState.E_FSMState.E_CONDITION);
            // A second knockback entry while the first is still running must not hold the boss in
            // E_CONDITION beyond 0.5 s.
            boss.StateFSM.ChangeState(FSMState.E_FSMState.E_CONDITION);
            game.Do("wait 0.5");
            Assert.NotEqual(FSMState.E_FSMState.E_CONDITION, boss.StateFSM.state);
            boss.StateFSM.TargetPlayer = null;
            EnemyPathManager.Instance.OnceWaveCount = 1;
            boss.CurrentLifePoint = 1;
            boss.GeneralDamage(hero);
            game.Do("wait 2.5");
            Assert.True(boss == null);

            DataEnemy_base row = new DataEnemy_base();
            row._set(25000101);
            row.Reg_Stiff = row.Reg_Push = 2;
            IProfileDTO p = Profile();
            p.StageLevel = 4;
            p.CurTheme = 3;
            EnemyStatsDTO enemy = EnemyStatsManager._getBattleStatsAdd(row, p);
            // For StageLevel 4 and theme 3, life gains 4×5 plus 2×5, and attack gains 4×1.5. For
            // example, a base attack of 10 gives (int)16.0 = 16.
            Assert.Equal((int)(row.Sts_life + 4 * 5f + 2 * 5f), enemy.LifeMax);
            Assert.Equal((int)(row.Sts_atk + 4 * 1.5f), enemy.AttackPoint);
            // Both resistances were set to 2, so they must stay equal after the stage bonus.
            Assert.Equal(enemy.Reg_Stiff, enemy.Reg_Push);

            DataEnemy_Skill skills = new DataEnemy_Skill();
            skills._set(29000501, 1);
            skills._set(29000501, 2);
            // Setting the same boss skill id at levels 1 and 2 must leave four drops in all.
            Assert.Equal(4, skills.BossDropList.Count);

            CombatStatsManager combat = new CombatStatsManager();
            for (int i = 0; i < 20; i++)
            {
                int damage = combat._getDamage(100, 20);
                // Attack 100 against defence 20 leaves 80, and the range 72 to 88 is 80 ± 10%.
                Assert.InRange(damage, 72, 88);
            }
            // An attack below the defence still deals 1.
            Assert.Equal(1, combat._getDamage(5, 20));
            Assert.Equal(0f, combat._getStiff(1f, 3f));
            // The expected values match the amount less the resistance, with stiffness floored at
            // 0: 1−3 gives 0, and 5−3 gives 2.
            Assert.Equal(2f, combat._getSlow(5f, 3f));
        }
    }

    [Fact]
    public void TheShopRollsThreeItemsEachAndSellsOnlyForEnoughGold()
    {
        using (Play game = new Play())
        {
            Profile().CurTheme = 3;
            ShopStageDTO shop = ShopStageManager._init();
            // At theme 3 there are five lists, of shop types 0 to 4.
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, shop.ShopItemList.Select(l => l.ShopType));
            Assert.All(shop.ShopItemList, l => Assert.Equal(3, l.ItemList.Count));
            // A ring's mana recovery lies between 0.1 and 0.2 a theme.
            Assert.All(shop.ShopItemList[3].ItemList, i => Assert.InRange(i.Value1, 0.29f, 0.61f));

            ShopItemDTO weapon = shop.ShopItemList[0].ItemList[0];
            int owned = InvenWeaponManager._getList().Count;
            // One gold short, the purchase must be refused, adding no weapon and leaving the gold
            // untouched.
            Profile().Gold = weapon.Cost_Value - 1;
            ServiceRewardManager._getShopItem(weapon);
            Assert.Equal(owned, InvenWeaponManager._getList().Count);
            Assert.Equal(weapon.Cost_Value - 1, Profile().Gold);
            // Values of a thousand or more are shortened with K, and values of a million or more
            // with M.
            Assert.Equal(new[] { "500", "1.5K", "2.5M" }, new[] { 500, 1500, 2500000 }.Select(ServiceRewardManager._StringForValue));
        }
    }

    [Fact]
    public void ChestsCostKeysAndCreditTheirReward()
    {
        using (Play game = new Play())
        {
            Profile().ChestOpen = 2;
            // With ChestOpen at 2, every chest is expected to cost 3 keys.
            ChestStageDTO stage = ChestStageManager._Init();
            Assert.NotEmpty(stage.ChestList);
            Assert.All(stage.ChestList, c => Assert.Equal(3, c.ChestKey));
            // A hidden ring's mana recovery: 0.02 to 0.025 a stage and 0.06 a chest opened.
            Assert.InRange(ChestStageManager._setRewardRing(Profile(), 1).Value1, 0.139f, 0.146f);

            ChestDTO chest = stage.ChestList[0];
            // Gives exactly the chest's price in keys, so paying for it leaves 0 keys.
            Profile().Key = chest.ChestKey;
            long before = Wealth();
            ServiceRewardManager._getChestReward(chest);
            Assert.Equal(before - chest.ChestKey + 1, Wealth());
        }
    }
}
