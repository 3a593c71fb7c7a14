/*
 * Serializable record holding an id, a text desciption, an integer target and an integer reward.
 */
using UnityEngine;

[System.Serializable]
public class TaskRewardRecord
{
	public int id;

	public string desciption;

	public int target;

	public int reward;
}
