/*
 * Shakes the transform it sits on. Shake or ShakeShort set an amplitude and a duration, and Update
 * jitters local position and z rotation around the position captured on enable, shrinking the
 * amplitude until the time runs out, then snaps back.
 */
using UnityEngine;
using System;

public class CameraShake : MonoBehaviour
{

    Transform cameraTransform;

    public float maxShakeAmount = 0.7f;
    private float shakeTime;
    private float shakeFade;

    private Vector3 originalPos;

    private void Awake()
    {
        cameraTransform = GetComponent<Transform>();
    }
    private void OnEnable()
    {
        originalPos = cameraTransform.localPosition;
    }

    void Update()
    {
        // Skipped while paused, so a shake keeps its remaining time.
        if (Time.timeScale == 0) return;
        if (shakeTime > 0)
        {
            // Random offset within a sphere of radius shakeFade, plus a roll of 0 to shakeFade
            // degrees.
            cameraTransform.localPosition = (originalPos + UnityEngine.Random.insideUnitSphere * shakeFade);
            Vector3 euler = Vector3.zero;
            euler.z = UnityEngine.Random.value * shakeFade;
            cameraTransform.localEulerAngles = euler;
            shakeTime -= Time.deltaTime;
            // Amplitude drops 2 per second; after Shake's 0.3 s it is 0.7 - 0.6 = 0.1.
            shakeFade -= Time.deltaTime * 2;
        }
        else
        {
            // Reapplied every idle frame, keeping position and roll at rest.
            shakeTime = 0;
            cameraTransform.localPosition = originalPos;
            cameraTransform.localEulerAngles = Vector3.zero;
        }
    }
    public void Shake()
    {
        shakeFade = maxShakeAmount;
        shakeTime = 0.3f;
    }
    public void ShakeShort()
    {
        // Half the amplitude for half the time: 0.35 over 0.15 s.
        shakeFade = maxShakeAmount/2;
        shakeTime = 0.15f;

    }
}
