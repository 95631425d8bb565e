/*
 * Each frame turns to face the last target set; without one it stays put.
 */
using UnityEngine;

public class TutorialTargetIndicator : MonoBehaviour
{
    Transform target;

    void Update()
    {
        if (target)
        {
            transform.LookAt(target);
        }
    }

    public void setTarget(Transform target)
    {
        this.target = target;
    }
}
