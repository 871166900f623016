using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// This script lets you create a virtual controller similar to a virtual joystick,
/// and use it to move your target object around by sending messages to it.
/// 
/// This script can be simply attached to a game object that has a collider component such as a box collider,
/// and that game object will be your controller area.
/// 
/// The target object can be assigned in the inspector; if it is left empty,
/// the in-game player actor is used as the target on Start.
/// 
/// The script will then send PressFunc and DragFun messages to the target object
/// with a Vector2 object specifying the direction.
/// 
/// If you check Normalize, the vector2 object will have a magnitude from 0 to 1,
/// 1 being the maximum strength in one direction.
/// </summary>
public class Controller : MonoBehaviour {
    
    // A  reference to the target object
    public PlayerActor Target; 
    
    // The name of the function that gets called when the vertual controller is pressed
    public string PressFunc;
    
    // The name of the pressed down function, this function gets the direction vector2 as a first argument
    public string DragFunc;
    
    // Normalize the Vector2 object sent with DragFunc, this means that the
    // Vector2 object's magnitude will always be between 0 and 1. 0 meaning that
    // the mouse is near the pressed point, and 1 meaning it's at a distance larger
    // or equal to controller radius square root. Use this when you want
    // a steady speed for your target object even that the distance the mouse is dragged suggests otherwise.
    public bool Normalize;
    
    // The radius of the virtual joystick
    public float Radius = 40;
    
    // The sprite renderer for the controller stick
    public Transform StickSprite; 
    
    // The sprite renderer for the controller background
    public Transform BackSprite; 
    
    // The vertual controller's touch point (center)
    public Vector3 TouchPos; 
    
    #region init
    // Use this for initialization
    private void Start () { 
        // Start runs once, so the fallback to the in-game player actor applies only when Target is
        // still empty at that point; a target assigned later is kept as is.
        if (null == Target) {
            Target = InGameManager.Instance.playerActor;
        }
    }
    #endregion
    
    // Get world position in z = 0 plane of gui plane (I assume the plane is at 0,0,0)
    private Vector3 GetTouchPos() 
    {
        // GetPoint(0) is the ray's origin, the touch point on the camera's near plane, so no plane
        // raycast is needed. The point is taken into this controller's local space and z is
        // dropped.
        Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.lastTouchPosition);
        float distance = 0f;
        Vector3 pos = transform.InverseTransformPoint(ray.GetPoint(distance));
        pos.z = 0f;
        return pos;
    }
    
    #region on Drag
    // Function triggered when the controller is pressed
    public void OnPress(bool pressed)
    {
        // Send the OnPress message to the target
        if (Target != null)
            Target.SendMessage(PressFunc, pressed, SendMessageOptions.DontRequireReceiver);
        
        // Offsets are measured from the controller's own center, not from where the finger landed,
        // so a press away from the center tilts the stick at once.
        if (pressed)  // touch enters...
        {
            // Reset the touch position to the controller's center
            TouchPos = Vector3.zero;

            // Set the virtual stick's background to the current touch position
            if (BackSprite != null)
                BackSprite.transform.position = transform.TransformPoint(TouchPos);
            
            // Fake an OnDrag event to set the stick to the center's touch pos 
            OnDrag(Vector2.zero); 
            
            // Advance the tutorial step on the first press
            if (GameManager.Instance.playerActor.Profile.tutorial == 4004)
            {
                // This fires only while the tutorial step is 4004, so it runs once per profile.
                // The arrow coroutine runs on this component and stops if the object is disabled.
                GameManager.Instance.playerActor.Profile.tutorial = 4005;
                StartCoroutine(FadeOutArrow());
            }
                
            
        }
        else if (!pressed) // finger leaves
        {
            // These are exact name matches. Any other name only re-centers the sprites on release,
            // while OnDrag matches names with Contains.
            switch (transform.name)
            {
                case "MoveControl":
                    // The idle animation starts only if the attack stick is not also held, so a
                    // running attack animation is left alone.
                    TargetMovement.bMove = false;

                    if (!TargetMovement.bRotate)
                        Target.anim.CrossFade(Target.IdleAnimation.name);
                    break;
                case "AttackControl":
                    TargetMovement.bRotate = false;
                    // TargetMovement holds the attack facing for AttackControlDelay seconds from
                    // this time before the character faces its movement again.
                    TargetMovement.AttackContorolTouchUpTime = Time.time;
                    break;

            }

            // Set the virtual stick's background position to back to the center
            if (BackSprite != null)
                BackSprite.transform.position = transform.TransformPoint(Vector3.zero);

            // Set the controller stick position to the center
            if (StickSprite != null)
                StickSprite.position = transform.TransformPoint(Vector3.zero);
        }

    }
    
    // Function thats called on touch drag (can also be called in dragging FAKED)
    private void OnDrag(Vector2 delta) 
    {
        // Get the offset relative to the center of the controller
        Vector3 offset = GetTouchPos() - TouchPos;
        
        // Calculate distance            
        float distance = offset.magnitude;

        // Limit the controller position to be within the bounds
        if (distance > Radius) 
            offset = Vector3.ClampMagnitude(offset, Radius);

        // Get the scale of the direction
        Vector2 scale = (Vector2)(offset / Radius);

        // Check if normalization is required
        if (Normalize) 
            scale = scale.normalized;   

        // Set the new position of the stick relative to the center
        if (transform.name.Contains("MoveControl"))
        {
            // Because offset is already clamped, the stick never leaves the circle. With Radius
            // 40, a drag of 60 to the right puts it 40 to the right, and scale is (1, 0).
            if (StickSprite != null)
                StickSprite.position = transform.TransformPoint(TouchPos + offset);
        }
        else
        {
            // The attack control turns its background toward the drag instead of moving a stick.
            // Setting up keeps only the direction, not the length.
            if (BackSprite != null)
                BackSprite.up = Camera.main.ScreenToViewportPoint(offset);
        }

        // Fire off the drag event if the Target is defined
        if (Target) 
            Target.SendMessage(DragFunc, scale, SendMessageOptions.DontRequireReceiver);
    }
    #endregion

    IEnumerator FadeOutArrow()
    {
        // This waits on Time.time, which stops while timeScale is 0, so a paused game delays the
        // arrow.
        float StartTime = Time.time;

        while (true)
        {
            if (Time.time - StartTime >= 1f)
                break;
            yield return null;
        }

        StartCoroutine(UIManager.Instance.Tutorial.ActiveObj("Inven", 1f));
    }
}
