/*
 * Activates the UIList entry whose index equals the enum value and deactivates every other entry.
 */
using UnityEngine;

public partial class UI2DManager : SingletonMono<UI2DManager>
{
	/// <summary>
	/// Index into UIList.
	/// </summary>
	public enum UI2D
	{
		MENU
	}

	public GameObject[] UIList;

	public void ShowUI(UI2D ui)
	{
		int size = UIList.Length;
		int _id = (int)ui;

		for (int i = 0; i < size; i++) {
			UIList [i].SetActive (i == _id);
		}
	}
}
