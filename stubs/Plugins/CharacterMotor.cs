// Stand-in for the (modified) Unity standard asset CharacterMotor: moves the CharacterController
// with gravity (gravity1), forward acceleration (acceleration1) and jumps, for real.
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class CharacterMotor : MonoBehaviour
{
    public Vector3 inputMoveDirection = Vector3.zero;
    public bool inputJump;
    public float acceleration1 = 10;
    public float gravity1 = 150;
    /// <summary>How fast the character slows on the ground with no input.</summary>
    public float groundBrake = 30;

    [System.Serializable]
    public class CharacterMotorJumping
    {
        public bool enabled = true;
        public float baseHeight = 60;
        public bool jumping;
        public bool holdingJumpButton;
        internal float lastButtonDownTime = -100;
    }
    public CharacterMotorJumping jumping = new CharacterMotorJumping();

    Vector3 velocity;
    CharacterController controller;

    void Awake() { controller = GetComponent<CharacterController>(); }

    /// <summary>
    /// Only sets the velocity; the Unity standard asset's SetVelocity also marks the character as
    /// not grounded, clears its frame velocity and sends OnExternalVelocity.
    /// </summary>
    public void SetVelocity(Vector3 v) { velocity = v; }

    void Update()
    {
        float dt = Time.deltaTime;
        if (dt <= 0) return;
        bool grounded = controller.isGrounded;
        Vector3 dir = inputMoveDirection;
        if (dir.magnitude > 0.01f) velocity += dir.normalized * acceleration1 * dt;
        else if (grounded) velocity.z = Mathf.Max(0, velocity.z - groundBrake * dt);

        if (inputJump && !jumping.holdingJumpButton) jumping.lastButtonDownTime = Time.time;
        jumping.holdingJumpButton = inputJump;
        if (grounded)
        {
            jumping.jumping = false;
            if (velocity.y < 0) velocity.y = 0;
            if (jumping.enabled && inputJump && Time.time - jumping.lastButtonDownTime < 0.2f)
            {
                velocity.y = Mathf.Pow(2 * jumping.baseHeight * gravity1, 0.5f);
                jumping.jumping = true;
                jumping.lastButtonDownTime = -100;
            }
        }
        velocity.y -= gravity1 * dt;
        var flags = controller.Move(velocity * dt);
        if ((flags & CollisionFlags.Below) != 0 && velocity.y < 0) velocity.y = 0;
        if ((flags & CollisionFlags.Above) != 0 && velocity.y > 0) velocity.y = 0;
        if ((flags & CollisionFlags.Sides) != 0) velocity.z = controller.velocity.z;
    }
}
