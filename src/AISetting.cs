/*
 * Serializable data class holding one public integer, Priority, so serializers can store it.
 */
using System;

[Serializable]
public class AISetting
{
	public int Priority;
}
