/*
 * Turns off physics collisions between this object's collider and any object tagged Enemy, on
 * enter, stay and exit. Enemies therefore pass through, while collisions with other objects are
 * left unchanged. Each handler logs its event name.
 */
using UnityEngine;

public class IgnoreBarricate : ColliderBase {

   /// <summary>
   /// Overload taking a plain Collider. It applies the same tag check and effect as the
   /// ColliderBase version.
   /// </summary>
   protected override void OnColliderEnter(Collider other)
    {
        if(other.tag == "Enemy")
        {
            Debug.Log("OnColliderEnter");
            Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>(), true);
        }

    }
   protected override void OnColliderEnter(ColliderBase other)
   {
     
       if (other.tag == "Enemy")
       {
           Debug.Log("Enter");
           Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>(), true);
       }
   }
    protected override void OnColliderExit(ColliderBase other)
    {
        if (other.tag == "Enemy")
        {
            Debug.Log("Exit");
            // This also passes true, so the pair stays ignored after the enemy leaves.
            Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>(), true);
        }
 

    }
    protected override void OnColliderStay(ColliderBase other)
    {
        if (other.tag == "Enemy")
        {
            Debug.Log("Stay");
            Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>(), true);
        }
    }
}
