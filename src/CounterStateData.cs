/// <summary>
/// Holds serializable counter-move tuning: five float settings, plus projectile and particle effect
/// arrays.
/// </summary>
[System.Serializable]
public class CounterStateData
{
	public float spd;

	public float prepareTime;

	public float moveTime;

	public float friction;

	public float endTime;

	public float counterTime;

	public Projectile[] projectile;

	public ParticleEffect[] particleFx;
}
