// Stand-in for UnityEngine.Renderer/SpriteRenderer/Camera (engine rendering): state only, nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Color m_Color = Color.white;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public sealed class Camera : Behaviour
    {
        [SerializeField] private float m_OrthographicSize = 5f;

        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }

        // The enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.LiveObjects())
                {
                    if (go.tag == "MainCamera")
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled)
                        {
                            return c;
                        }
                    }
                }
                return null;
            }
        }

        // Orthographic mapping: the screen's height spans 2 * orthographicSize world units.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Always maps as an orthographic camera that looks along +z over the whole screen,
            // ignoring the camera's rotation. Unity's mapping follows the camera's projection
            // mode, rotation and pixel rect.
            float unitsPerPixel = 2f * m_OrthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(
                c.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                c.y + (position.y - Screen.height / 2f) * unitsPerPixel,
                c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixelsPerUnit = Screen.height / (2f * m_OrthographicSize);
            Vector3 c = transform.position;
            return new Vector3(
                (position.x - c.x) * pixelsPerUnit + Screen.width / 2f,
                (position.y - c.y) * pixelsPerUnit + Screen.height / 2f,
                position.z - c.z);
        }
    }
}
