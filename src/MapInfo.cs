using UnityEngine;

/// <summary>
/// The edges of the battle map in world units, and where its sun stands.
/// </summary>
public class MapInfo : MonoBehaviour
{
    public float ground;
    public float sky;
    public float left;
    public float right;
    public Transform SunPos;
}
