/*
 * Pairs an int cache value with a BoosterDialog reference, and declares ItemQuality and
 * BoosterDialog.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

internal sealed class BoosterCache
{
	internal int cacheValue;

    internal BoosterDialog boosterDialog;
}
public enum ItemQuality
{
}

public class BoosterDialog : MonoBehaviour
{
}
