/// <summary>
/// Names five attack categories, valued zero to four by declaration order.
/// </summary>
public enum AttackType
{
	Normal,
	Heavy,
	Ranged,
	Special,
	Ultimate
}
