/*
 * Shakes the object by a random offset of up to shakeAmount on x and y each frame while
 * shakeDuration, set from outside, counts down. It then returns the object to the local position
 * read in Awake.
 */
using UnityEngine;

public class CameraShakeController : MonoBehaviour
{
    public float shakeDuration;
    public float shakeAmount = 0.1f;

    private Vector3 restPosition;

    void Awake()
    {
        restPosition = transform.localPosition;
    }

    void Update()
    {
        if (shakeDuration > 0)
        {
            transform.localPosition = restPosition + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * shakeAmount;
            shakeDuration -= Time.deltaTime;
        }
        else
        {
            shakeDuration = 0f;
            transform.localPosition = restPosition;
        }
    }
}
