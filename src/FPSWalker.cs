/*
 * Moves the CharacterController each physics step: input sets the velocity only while grounded,
 * gravity always lowers y, and the collision flags returned by Move decide grounded for the next
 * step.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class FPSWalker : MonoBehaviour
{
	    
		
public 		float speed = 6.0f;
public 		float jumpSpeed = 8.0f;
public 		float gravity = 20.0f;

		Vector3 moveDirection = Vector3.zero;
		bool grounded = false;

	public virtual void FixedUpdate ()
		{
		if (grounded)
			    {

				moveDirection = new Vector3 (Input.GetAxis ("Horizontal"), 0, Input.GetAxis ("Vertical"));
				moveDirection = transform.TransformDirection (moveDirection);
				moveDirection *= speed;
		
				if (Input.GetButton ("Jump"))
						moveDirection.y = jumpSpeed;

		    }

				// Apply gravity
				moveDirection.y -= gravity * Time.deltaTime;
		
				// Move the controller
				CharacterController controller = (CharacterController) GetComponent (typeof(CharacterController));
				CollisionFlags flags = controller.Move (moveDirection * Time.deltaTime);
				// Only a hit below counts, so hitting a wall or ceiling in mid-air leaves the
				// horizontal velocity as it was.
				grounded = (flags & CollisionFlags.CollidedBelow) != 0;

		}
}
