using System.Collections;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    static CameraShake _instance;
    public static CameraShake instance
    {
        get
        {
            if (!_instance) _instance = FindObjectOfType<CameraShake>();
            return _instance;
        }
    }

    Vector3 restPosition;

    void Awake()
    {
        restPosition = transform.localPosition;
    }

    public void ShakeCamera(float duration, float magnitude)
    {
        StartCoroutine(shake(duration, magnitude));
    }

    // Each frame the camera is moved off its rest position by up to magnitude; at the end it is
    // put back.
    IEnumerator shake(float duration, float magnitude)
    {
        float end = Time.time + duration;
        while (Time.time < end)
        {
            transform.localPosition = restPosition + new Vector3(Random.Range(-magnitude, magnitude), Random.Range(-magnitude, magnitude), 0);
            yield return null;
        }
        transform.localPosition = restPosition;
    }
}
