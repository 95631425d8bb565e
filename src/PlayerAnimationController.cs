using UnityEngine;

public class PlayerAnimationController : MonoBehaviour
{
    Animator animator; // The active avatar's Animator, set by PlayerController.SpawnPlayer

    public void setAnimator(Animator animator)
    {
        this.animator = animator;
    }

    public Animator getAnimator()
    {
        return animator;
    }
}
