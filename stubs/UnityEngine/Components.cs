// Stand-in for the Unity engine, which can't be had here: camera, renderer, canvas, UI and 2D
// colliders. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    // Always orthographic: orthographicSize is the half-height in world units.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int pixelWidth = 720, pixelHeight = 1280;

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 center = transform.position;
            float halfWidth = orthographicSize * pixelWidth / pixelHeight;
            return new Vector3(center.x + (2 * position.x - 1) * halfWidth, center.y + (2 * position.y - 1) * orthographicSize, center.z + position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Vector2 GetTextureOffset(string name)
        {
            Vector2 offset;
            return offsets.TryGetValue(name, out offset) ? offset : Vector2.zero;
        }

        public void SetTextureOffset(string name, Vector2 offset)
        {
            offsets[name] = offset;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class Sprite : Object
    {
    }

    // Bounds are a box of the size the scene sets around the object's position, and empty while
    // the collider is off or its object inactive.
    public class Collider2D : Behaviour
    {
        public Vector2 size = Vector2.one;

        public Bounds bounds
        {
            get { return enabled && gameObject.activeInHierarchy ? new Bounds(transform.position, size) : new Bounds(); }
        }
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class PolygonCollider2D : Collider2D
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SocialPlatforms
{
}
