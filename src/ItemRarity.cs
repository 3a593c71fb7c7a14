/// <summary>
/// Internal enum with two rarities; an unset field defaults to Common.
/// </summary>
internal enum ItemRarity
{
	Common,
	Rare
}
