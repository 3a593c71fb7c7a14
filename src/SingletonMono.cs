/*
 * Gives each MonoBehaviour subclass T one lazily obtained instance: the first read of Instance
 * searches the loaded scenes for a T and, if none exists, creates a new GameObject carrying a T
 * component. The result is cached in a static field, which C# keeps separately for each closed
 * generic type, so every T has its own singleton.
 */
using UnityEngine;

public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    static T singleton;

    public static T Instance
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed object as null, so a destroyed
            // instance leads to a fresh search.
            if (singleton == null)
            {
                singleton = (T)FindObjectOfType(typeof(T));
                if (singleton == null)
                {
                    GameObject obj = new GameObject();
                    // The new object's name is the type name wrapped between two fixed strings.
                    obj.name = Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("176,149,49,137,241,83,53,130,73,200,12,41,253,240,106,222,135,1,233,171,94,27,19,185,198,104,49,190,62,132,36,180,167,134,75,224,107,81,69,87,73,141,154,201,169,247,239,244,160,33,53,2,85,76,102,164,71,38,153,142,245,174,123,142,126,34,53,25,37,104,88,40,140,6,228,107,59,12,135,124,151,40,138,28,102,31,106,0,181,147,201,163,176,215,234,77,13,54,224,240,23,174,37,133,164,76,228,183,178,153,144,22,33,148,213,47,25,59,183,158,137,189,213,120,96,47,30,232", true) +
                        typeof(T).Name +
                        Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("171,47,30,219,144,4,14,165,192,201,172,247,183,86,229,149,142,61,75,98,191,255,181,171,73,55,66,192,58,27,39,27,126,82,224,184,119,35,140,203,107,244,153,214,230,10,251,46,234,233,95,72,36,77,106,180,28,175,221,44,169,215,160,96,221,155,18,33,86,164,197,3,161,83,235,32,159,243,196,105,181,183,102,92,43,190,171,16,153,161,22,58,108,109,221,53,230,99,33,242,226,127,42,182,96,69,26,75,249,152,137,40,187,3,118,149,121,120,146,150,189,125,9,56,0,253,230,2", true);
                    singleton = obj.AddComponent<T>();
                }
            }
            return singleton;
        }
    }

    /// <summary>
    /// Only reports whether an instance is cached; unlike Instance, it never searches or creates
    /// one.
    /// </summary>
    public static bool IsInstanceValid()
    {
        return singleton != null;
    }

    /// <summary>
    /// Unity editor callback run when the component is added or reset, naming the object after T.
    /// </summary>
    void Reset()
    {
        gameObject.name = typeof(T).Name;
    }
}
