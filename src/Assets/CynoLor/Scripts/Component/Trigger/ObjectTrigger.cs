/*
 * A trigger whose enter, stay and exit hooks all do nothing.
 */
using UnityEngine;

public class ObjectTrigger : UserTrigger
{
    public override void OnEnter() { }
    public override void OnStay() { }
    public override void OnExit() { }
}
