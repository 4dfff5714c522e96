using UnityEngine;
using CnControls;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    /// <summary>
    /// Character Behavior Controller
    /// </summary>
    public class RatController : MonoBehaviour
    {
        // Movement speed
        [SerializeField]
        private float m_Speed = 5;

        // Rotate Speed
        [SerializeField]
        private float m_RotationSpeed = 5;

        // Movement"Input Axis"
        private float movement;

        // Jump force
        [SerializeField]
        private float m_JumpForce = 5;

        // Jump in flag
        private bool m_Jump;
        private bool m_onGround;

        // Script components
        private Rigidbody m_Rigidbody;
        private RatAnimatorController m_RatAnimatorController;


        // Init components
        private void Start()
        {
            m_Rigidbody = GetComponent<Rigidbody>();
            m_RatAnimatorController = GetComponent<RatAnimatorController>();
        }

        // Jump initializer
        private void Update()
        {
            // Catch Input for Jump
            if (!m_Jump && m_onGround)
            {
                // GetButtonDown is true for one frame only, so it is read in Update, where
                // FixedUpdate could miss it. The flag latches until FixedUpdate uses it and is
                // only read while grounded, so no jump is queued in mid-air.
                m_Jump = CnInputManager.GetButtonDown("Jump");
            }
        }

        // Move character
        private void FixedUpdate()
        {
            // Initialize player input axis
            float h = CnInputManager.GetAxis("Horizontal");

            // If Run pressed
            if (CnInputManager.GetButton("Run"))
            {
                // Sprint player
                movement = 1.0f;
            }
            else
            {
                // Normal player
                movement = 0f;
            }

            // Move and rotate player
            Move(movement, h);

            // If player is jumping
            if (m_Jump)
            {
                // Jump function
                Jump(m_Jump);
            }
        }

        // Move function
        private void Move(float movement, float rotation)
        {
            // Player walk
            transform.position += transform.forward * Time.deltaTime * m_Speed * movement;

            // Player Rotation
            transform.Rotate(rotation * Vector3.up * m_RotationSpeed);

            // Update player animation
            m_RatAnimatorController.UpdateAnimation(movement, rotation);
        }

        // Jumping;
        private void Jump(bool isJumping)
        {
            // This is a single upward impulse per press. The change in speed is m_JumpForce
            // divided by the Rigidbody mass.
            m_Rigidbody.AddForce(Vector3.up * m_JumpForce, ForceMode.Impulse);
            // Clearing the flag here keeps the impulse from repeating on the next physics steps.
            m_Jump = false;
            Debug.Log("Jumped");
        }

        // Ground contact for player
        private void OnCollisionStay(Collision collision)
        {
            // Only colliders on layer 8 count as ground. OnCollisionStay sets m_onGround on every
            // step of contact, and OnCollisionExit clears it.
            if (collision.collider.gameObject.layer == 8)
            {
                m_RatAnimatorController.Jump(true);
                m_onGround = true;
            }
        }

        // Ground leave for player
        private void OnCollisionExit(Collision collision)
        {
            if (collision.collider.gameObject.layer == 8)
            {
                m_RatAnimatorController.Jump(false);
                m_onGround = false;
            }
        }
    }
}
