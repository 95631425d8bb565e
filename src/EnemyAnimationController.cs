using UnityEngine;

public class EnemyAnimationController : MonoBehaviour
{
    // Plays the Animator state named after the given state.
    public void PlayAnimation(EnemyAnimationState state)
    {
        GetComponent<Animator>().Play(state.ToString());
    }
}
