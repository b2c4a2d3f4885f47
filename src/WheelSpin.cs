/*
 * Plays the Turn animation when a nonzero movement direction arrives and stops it once the
 * direction becomes zero.
 */
using UnityEngine;

[System.Serializable]
public class WheelSpin : MonoBehaviour
{
    /// <summary>
    /// Lets each call act only on a change, so the animation is not restarted or stopped again for
    /// the same state.
    /// </summary>
    private bool isTurning = false;

    public virtual void OnMove(Vector3 dir)
    {
        if (dir.magnitude == 0 && isTurning)
        {
            isTurning = false;
            animation.Stop();
        }
        if (dir.magnitude != 0 && !isTurning)
        {
            isTurning = true;
            animation.Play("Turn");
        }
    }
}
