// Stand-in for the 2D Toolkit plug-in (tk2d), which can't be had here: sprites, UI items and the
// camera, with only what src/ uses. Nothing is drawn; a sprite keeps its colour, scale, flip and name.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = new Color(1, 1, 1, 1);
    public Vector3 scale = Vector3.one;
    public bool FlipX;
    public string spriteName;

    public void SetSprite(string name)
    {
        spriteName = name;
    }
}

// A tap on the item sends its click message to the target, while the item is enabled.
public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName;

    public void SimulateClick()
    {
        if (enabled && gameObject.activeInHierarchy)
            sendMessageTarget.SendMessage(SendMessageOnClickMethodName);
    }
}

public class tk2dCamera : MonoBehaviour
{
    public static tk2dCamera Instance { get; private set; }

    public Camera ScreenCamera { get { return GetComponent<Camera>(); } }

    void Awake()
    {
        Instance = this;
    }
}
