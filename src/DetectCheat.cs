/*
 * Starts the injection detector when the object starts and shows the global cheat mask once
 * cheating is detected.
 */
using CodeStage.AntiCheat.Detectors;
using UnityEngine;
using UnityEngine.Events;

public class DetectCheat : MonoBehaviour
{
    private void Start()
    {
        InjectionDetector.StartDetection(new UnityAction(OnCheatingDetected));
    }
    private void OnCheatingDetected()
    {
        SingletonMono<GlobalGUI>.Instance.cheatMask.SetActive(true);
    }
}
