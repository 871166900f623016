/*
 * Holds one enemy skill's settings as plain public fields with no behavior. ESkillStyle defaults
 * to STYLE_NONE until assigned.
 */
using UnityEngine;

public class HighEnemySkillSet
{
    public float SkillRange;
    public float DelayTime;
    public AnimationClip SkillAni;
    public float AniTime;
    public GameObject SkillEffect;
    public int ProjectileCount;
    public Gloval.E_CONDITION ConditionType; //공격의 특성을 정하는 열거형 변수
    public float ConditionValue;
    public Gloval.E_SKILL_STYLE ESkillStyle = Gloval.E_SKILL_STYLE.STYLE_NONE;
}
