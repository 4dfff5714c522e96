/*
 * Passes a movement speed on to the Animator's "Speed" float parameter.
 */
using UnityEngine;

public class RatAnimator : MonoBehaviour {
    [SerializeField]
    private Animator anim;

    public void SetMoveSpeed(float speed)
    {
        anim.SetFloat("Speed", speed);
    }
}
