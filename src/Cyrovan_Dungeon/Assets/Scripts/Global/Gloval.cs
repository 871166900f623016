/*
 * Shared enumerations for stats, conditions, game states, projectile and skill kinds, enemies,
 * items and rewards. They are nested in one class, so other code refers to them as
 * Gloval.E_GAME_STATE and so on.
 */
using UnityEngine;

public class Gloval {
	public enum E_ABILITY_STATS
	{
		NONE,
		E_LIFE_POINT,
		E_LIFE_RECOVER,
		E_MANA_POINT,
		E_MANA_RECOVER,
		E_ATTACK_POINT,
		E_DEFENCE_POINT,
		E_ATTACK_SPEED,
		E_MOVE_SPEED,
		E_CON_STIFF,
		E_CON_PUSH,
		E_CON_PULL,
		E_CON_SLOW,
		E_CON_POISON,
		E_REG_STIFF,
		E_REG_PUSH,
		E_REG_PULL,
		E_REG_SLOW,
		E_REG_POISON,
		E_MAGNET_POINT,
	}
	
	public enum E_CONDITION
	{
		NONE,
		E_STIFF,
		E_KNOCKBACK,
		E_PULL,
		E_SLOW,
		E_DOT,
		_MAX,
	}
	
	/// <summary>
	/// NONE is -1, so the first real state, TITLE, gets 0 and the rest follow as 1 to 5.
	/// </summary>
	public enum E_GAME_STATE
	{
		NONE = -1,
		TITLE,
		BATTLE,
		CHEST,
		LOBBY,
		SHOP,
		PROFILE,
	}
	
	public enum E_PROJECTILE_TYPE
	{
		NONE,
		EFFECT_CHAIN,
		EFFECT_DIRECTION,
		EFFECT_GUIDE,
		EFFECT_SPLASH,
		EFFECT_AZER,
		
		_MAX,
	}
	
	/// <summary>
	/// Each group restarts at its own hundred, and the unnumbered members count up from there. For
	/// example, E_MELEE_THRUST is 1102, E_FIRE_METEOR is 1202 and E_ARCANE_DISRUPTION is 1402.
	/// </summary>
	public enum E_SKILL_MASTERY_TYPE
	{
		NONE,
		E_MELEE_SLASH = 1101,
		E_MELEE_THRUST,
		E_MELEE_BASH,
		E_MELEE_SWING,
		E_FIRE_FIREBALL = 1201,
		E_FIRE_METEOR,
		E_WIND_LIGHTNING = 1301,
		E_WIND_TORNADO,
		E_ARCANE_MAGICBOLT = 1401,
		E_ARCANE_DISRUPTION,
	}
	
	public enum E_SKILL_STYLE
	{
		STYLE_NONE = -1,
		STYLE_MELEE,
		STYLE_DIRECTION,
		STYLE_GUIDE,
		STYLE_SPLASH,
		STYLE_CHAIN,
		STYLE_LAZER,
		STYLE_DASH,
	}
	
	public enum e_EnemyType
	{
		E_WORKER = 1,
		E_DASH,
		E_MIDRANGE,	
		E_LONGRANGE,
		E_BOSS,
	}
	
	/// <summary>
	/// Values are set explicitly, with E_NONE at -1 and real items numbered from 1 to 5.
	/// </summary>
	public enum e_ItemType
	{
		E_NONE		= -1,
		E_GOLD 		= 1,
		E_KEY 		= 2,
		E_HP		= 3,
		E_MP		= 4,
		E_EXP		= 5,
	}
	
	public enum Reward_Type
	{
		Gold		= 1,
		Key			= 2,
	}
}
