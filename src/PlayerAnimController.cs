/*
 * Each frame feeds the Animator the Rigidbody's speed and the horizontal input scaled by 100, so
 * full right input gives "V Speed" 100.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerAnimController : MonoBehaviour
{
   Animator anim;
   float move;
   float moveV;
   Rigidbody rb;
   void Start()
   {
       anim = GetComponent<Animator>();
       rb = GetComponent<Rigidbody>();
   }
   void Update ()
   {
       move = rb.velocity.magnitude;
       anim.SetFloat ("Speed", move);
       moveV = CrossPlatformInputManager.GetAxis("Horizontal");
       anim.SetFloat ("V Speed", moveV * 100);
   }
}
