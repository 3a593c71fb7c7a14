/*
 * Wraps a single public integer Key in a class marked serializable.
 */
using System;

[Serializable]
public class KeyHolder
{
	public int Key;
}
