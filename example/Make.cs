/*
 * Creates GameObjects with an optional parent and active state, adding a component or a blank
 * sprite in one call; every other helper goes through Object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shorthands for building scene objects in code, as a scene file would hold them.
/// </summary>
public static class Make
{
    public static GameObject Object(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent);
            // A child takes its parent's layer, so a root's layer must be set before its children
            // are made, while a root keeps the default layer.
            go.layer = parent.gameObject.layer;
        }
        // A component added afterwards by Add to an inactive object does not run Awake until that
        // object is activated.
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Object(name, parent, active).AddComponent<T>();
    }

    public static SpriteRenderer Sprite(string name, Transform parent, float width, float height, bool active = true)
    {
        SpriteRenderer renderer = Add<SpriteRenderer>(name, parent, active);
        // The sprite is a blank one of the given size from Host.
        renderer.sprite = StandIn.Host.BlankSprite(width, height);
        return renderer;
    }

    public static Text Text(string name, Transform parent)
    {
        return Add<Text>(name, parent);
    }

    public static Image Image(string name, Transform parent)
    {
        return Add<Image>(name, parent);
    }
}
