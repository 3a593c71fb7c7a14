/*
 * Keeps at most one persistent GameObject per object name across scene loads: every instance
 * survives scene changes and registers itself in a static cache keyed by name, and when a second
 * object with the same name wakes, either the newcomer or the earlier one is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class GlobalData : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances and never cleared here.
    /// </summary>
    public static Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);

        if (cache.ContainsKey(name))
        {
            // For this one name the newcomer is destroyed so the first copy stays; for any other
            // name the older object is replaced by the new one.
            if (name.Equals(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("39,159,124,209,70,227,138,2,249,234,84,115,115,96,196,241,59,70,68,79,53,53,209,183,148,147,162,15,199,41,195,52,80,215,4,107,54,21,123,93,32,250,181,224,78,102,185,93,117,249,225,33,108,123,152,201,5,37,209,171,54,135,252,43,252,62,77,58,255,20,84,210,74,91,188,56,112,136,184,235,51,99,167,131,204,19,131,108,100,105,174,96,180,113,109,88,170,156,115,24,89,115,207,27,73,51,164,81,217,199,1,97,202,227,138,227,114,58,169,255,134,247,191,56,61,218,55,86", true)))
            {
                DestroyImmediate(gameObject);
            } 
            else
            {
                DestroyImmediate(cache[name]);
                cache[name] = gameObject;
            }
        }
        else
        {
            cache[name] = gameObject;
        }
    }
}
