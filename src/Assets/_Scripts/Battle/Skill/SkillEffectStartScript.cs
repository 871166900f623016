/*
 * Declares a MonoBehaviour with no members, adding no behaviour when attached.
 */
using UnityEngine;

public class SkillEffectStartScript : MonoBehaviour
{
}
