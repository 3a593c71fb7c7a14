/*
 * Three serializable float settings, stored by Unity with whatever holds them.
 */
using System;

[Serializable]
public class ChargeEnergyData
{
    public float waitTime;
    public float tranformTime;
    public float recoverySpd;
}
