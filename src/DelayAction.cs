/*
 * Gives a random frame delay, minFrame inclusive to maxFrame exclusive.
 */
using System;
using UnityEngine;


#region AI
[Serializable]
public class DelayAction
{
    public int minFrame;
    public int maxFrame;

    public int delay { get { return UnityEngine.Random.Range(minFrame, maxFrame); } }
}
#endregion
