// Stand-in for the UI kit: labels, sprites, atlases and the UI camera are plain behaviours that keep
// what is set on them; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
    public UIAtlas atlas;
}

public class UIAtlas : MonoBehaviour { }

public class UICamera : MonoBehaviour { }

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}
