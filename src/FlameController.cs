/*
 * Shows flame, smoke or neither from its two object fields; each method leaves at most one of them
 * active.
 */
using UnityEngine;

public class FlameController : MonoBehaviour
{
    public GameObject flame;
    public GameObject smoke;

    public void turnOnFlame()
    {
        flame.SetActive(true);
        smoke.SetActive(false);
    }

    public void turnOnSmoke()
    {
        flame.SetActive(false);
        smoke.SetActive(true);
    }

    public void turnOffEverything()
    {
        flame.SetActive(false);
        smoke.SetActive(false);
    }
}
