/*
 * Picks an integer with Unity's Random.Range and, if it is nonzero, writes its text into a memory
 * stream disposed unread, logging any exception to Unity's console.
 */
using System;
using System.IO;       //for StreamWriter-class

using UnityEngine;

namespace Obfuscator
{
	public class MessUpReferenceType
	{
		public void WriteRandomValue() {
		
			int a = UnityEngine.Random.Range(0, 1);
			try
			{
				if (a != 0)
				{

					using (MemoryStream ms = new MemoryStream())
					{
						using (StreamWriter tex = new StreamWriter(ms))
						{
							tex.Write(a.ToString());
						}
					}
				}
			}
			catch (System.Exception e)
			{
				Debug.LogError(e);
			}
		}
	}
}
