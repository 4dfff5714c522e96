using UnityEngine;

/// <summary>
/// Character Animator Controller
/// </summary>
public class RatAnimatorController : MonoBehaviour
{
    // Animator component
    private Animator m_Animator;

    // Initializing component
    private void Start()
    {
        m_Animator = GetComponent<Animator>();
    }

    // Animation behaviour
    public void UpdateAnimation(float forward, float turn)
    {
        // Forward movements
        m_Animator.SetFloat("Forward", forward, 0.1f, Time.deltaTime);

        // Rotation movements
        m_Animator.SetFloat("Turn", turn, 0.1f, Time.deltaTime);
    }

    // Jumping Animation behavior
    public void Jump(bool isGrounded)
    {
        // RatController calls this with true on every physics step of contact with layer 8 and
        // with false on leaving it.
        m_Animator.SetBool("OnGround", isGrounded);
    }
}
