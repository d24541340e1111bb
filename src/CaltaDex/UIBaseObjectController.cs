using UnityEngine;
using UnityEngine.UI;

namespace CaltaDex
{
    /// <summary>
    /// Base of every UI object. It keeps the image name it was set up with and gives the common
    /// operations on its own object: child lookup, position and size of its RectTransform,
    /// visibility and interactivity.
    /// </summary>
    public class UIBaseObjectController : MonoBehaviour
    {
        /// <summary>Image name passed to SetupComponent (directory + file name, or empty).</summary>
        protected string imageUIName = string.Empty;

        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnDisable()
        {
        }

        /// <summary>Sets the object up. The base keeps the image name and shows it (SetupImage).</summary>
        public virtual void SetupComponent(string imageUIName)
        {
            this.imageUIName = imageUIName;
            SetupImage(imageUIName);
        }

        /// <summary>Shows the named image; only an image (ImageController) has one to show.</summary>
        protected virtual void SetupImage(string imageUIName)
        {
        }

        /// <summary>Child of obj at the given path (inactive children included), or null.</summary>
        public Transform FindChild(GameObject obj, string name)
        {
            return obj.transform.Find(name);
        }

        public virtual Vector3 GetPosition()
        {
            return transform.localPosition;
        }

        public virtual void SetPosition(Vector3 position)
        {
            transform.localPosition = position;
        }

        public virtual void SetPosition(double x, double y)
        {
            transform.localPosition = new Vector3((float)x, (float)y, transform.localPosition.z);
        }

        public virtual Vector2 GetSize()
        {
            return GetComponent<RectTransform>().sizeDelta;
        }

        public virtual void SetSize(Vector2 size)
        {
            GetComponent<RectTransform>().sizeDelta = size;
        }

        public virtual void SetSize(double width, double height)
        {
            SetSize(new Vector2((float)width, (float)height));
        }

        public virtual bool IsActive()
        {
            return gameObject.activeSelf;
        }

        public virtual void SetActive(bool flag)
        {
            gameObject.SetActive(flag);
        }

        /// <summary>Turns the object's Selectable (button, toggle, slider...) on or off.</summary>
        public virtual void SetInteractive(bool flag)
        {
            Selectable selectable = GetComponent<Selectable>();
            if (selectable != null)
            {
                selectable.interactable = flag;
            }
        }
    }
}
