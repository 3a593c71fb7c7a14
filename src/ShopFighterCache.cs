/*
 * Bundles a list of ConfigFighterRecord entries with a ShopView reference in one internal sealed
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

internal sealed class ShopFighterCache
{
	internal System.Collections.Generic.List<ConfigFighterRecord> fighterDataList;

	internal ShopView shopView;
}
