/*
 * Shakes a camera while shakeDuration is positive and the saved screen-vibration setting is on.
 * Each frame it jitters the local position around a fixed rest point and counts the duration down,
 * and setting shakeDuration above zero starts a new shake.
 */
using UnityEngine;

public class shake : MonoBehaviour
{
    public Transform camTransform;

    // How long the object should shake for.
    public float shakeDuration;

    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    Vector3 originalPos;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    void OnEnable()
    {
        originalPos = new Vector3(0, 0, -10);
    }

    void Update()
    {
        if(PlayerPrefs.GetInt("VibracionPantalla") == 1)
        {
            if (shakeDuration > 0)
            {
                camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
                // With decreaseFactor 1, a duration of 0.5 shakes for about half a second; a
                // factor of 2 halves that.
                shakeDuration -= Time.deltaTime * decreaseFactor;
            }
            else
            {
                shakeDuration = 0f;
                camTransform.localPosition = originalPos;
            }
        }
        
    }
}
