using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class FPSWalker : MonoBehaviour {

	public float speed = 6.0f; // speed
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f; // gravity acting on the player
	private Vector3 moveDirection = Vector3.zero;
	private bool grounded = false; // is the player grounded?

	public virtual void FixedUpdate () {
		// Input is read only when the previous Move touched ground, so an airborne player keeps
		// their horizontal velocity.
		if (grounded) { // if the player is grounded
			// we are grounded, so recalculate move direction directly from axes
			moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
			
			if (Input.GetButton("Jump")) {
				moveDirection.y = jumpSpeed;
			}
		}
		
		// Apply gravity
		moveDirection.y -= gravity * Time.deltaTime;
		
		// Move the controller, and set grounded true or false depending on whether we're standing on the ground or not
		CharacterController controller =  this.GetComponent(typeof(CharacterController)) as CharacterController;
		CollisionFlags flags = controller.Move(moveDirection * Time.deltaTime);
		// grounded comes from this step's Below flag and decides whether next step reads input.
		grounded = (flags & CollisionFlags.Below) != 0;
	}
}
