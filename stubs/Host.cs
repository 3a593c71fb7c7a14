// The host-side class of the engine stand-in (not Unity API). It does the part Unity's player
// does around the game: it steps frames, registers scenes and assets, and sets input and the
// outside events that the game listens to. The example program and the tests call it.
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.Detectors;
using Facebook.Unity;
using FyberPlugin;
using PathologicalGames;
using UnityEngine;

namespace StandIn
{
    public static class Host
    {
        /// <summary>Clears the scene, time, input, player prefs, assets, pools and the outside services.</summary>
        public static void Reset()
        {
            Engine.Reset();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.values.Clear();
            Resources.assets.Clear();
            PoolManager.Pools.pools.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            Debug.log.Clear();
            FyberCallback.Reset();
            FB.IsInitialized = false;
            FB.activations = 0;
            FB.events.Clear();
            InjectionDetector.detected = null;
            UnityEngine.Random.rng = new System.Random(0);
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Engine.Step();
        }

        public static void RegisterScene(int buildIndex, Action builder) { Engine.scenes[buildIndex] = builder; }

        /// <summary>Loads a scene at once, as the player does with the first scene of the build.</summary>
        public static void LoadScene(int buildIndex) { Engine.LoadScene(buildIndex); }

        public static void RegisterAsset(string path, UnityEngine.Object asset) { Resources.assets[path] = asset; }

        /// <summary>While the returned scope lasts, new GameObjects are prefab assets: outside the scene, never updated.</summary>
        public static IDisposable Prefabs()
        {
            Engine.buildingAssets = true;
            return new Scope(() => Engine.buildingAssets = false);
        }

        public static Sprite BlankSprite(float width, float height) { return new Sprite(new Rect(0f, 0f, width, height)); }
        public static AudioClip BlankClip(float seconds) { return new AudioClip { length = seconds }; }

        public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }

        /// <summary>Holds or releases a rig button; GetButtonDown sees the first frame it is held.</summary>
        public static void SetButton(string button, bool held)
        {
            if (held) Input.held.Add(button);
            else Input.held.Remove(button);
        }

        /// <summary>Presses and releases a rig button within the next frame, so taps on frames in a row are each a press.</summary>
        public static void Tap(string button) { Input.taps.Add(button); }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held) Input.keys.Add(key);
            else Input.keys.Remove(key);
        }

        public static void Seed(int seed) { UnityEngine.Random.rng = new System.Random(seed); }
        public static void ReportInjection() { InjectionDetector.detected?.Invoke(); }

        /// <summary>Sets the message and status the ad service closes an ad with: OK for one watched to the end.</summary>
        public static void SetAdFinishedMessage(string message, AdStatus status = AdStatus.OK)
        {
            FyberCallback.finishedMessage = message;
            FyberCallback.finishedStatus = status;
        }

        public static void QueueCurrencyResponse(double coins, string transactionId)
        {
            FyberCallback.currency.Enqueue(new VirtualCurrencyResponse(coins, transactionId));
        }

        /// <summary>Tells every running script that the application was paused or resumed.</summary>
        public static void ApplicationPause(bool paused) { Engine.SendToAll("OnApplicationPause", paused); }

        public static IReadOnlyList<string> Log { get { return Debug.log; } }

        sealed class Scope : IDisposable
        {
            readonly Action end;

            public Scope(Action end) { this.end = end; }

            public void Dispose() { end(); }
        }
    }
}
