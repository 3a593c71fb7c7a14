/*
 * Serializable ki cost, three timings, push speed, two ParticleEffect arrays and a Projectile,
 * stored by Unity with their owner.
 */
using System;

[Serializable]
public class UltimateMoveData
{
    public float kiCost;
    public float castTime;
    public float chargeEnergyTime;
    public float endTime;
    public float pushSpeed;
    public ParticleEffect[] prepareFx;
    public ParticleEffect[] auraFx;
    public Projectile projectile;
}
