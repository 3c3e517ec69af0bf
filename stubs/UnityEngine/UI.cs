// Stand-in for Unity's UI (UnityEngine.UI, .EventSystems, .Events) and .SocialPlatforms: a graphic
// builds its mesh (a quad, or a quad a character of a Text) and runs its mesh effects on it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color color;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }

    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
        string id { get; }
    }
}

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();

        public int currentVertCount
        {
            get { return vertices.Count; }
        }

        public void AddVert(UIVertex vertex)
        {
            vertices.Add(vertex);
        }

        public void PopulateUIVertex(ref UIVertex vertex, int i)
        {
            vertex = vertices[i];
        }

        public void SetUIVertex(UIVertex vertex, int i)
        {
            vertices[i] = vertex;
        }
    }

    public class Graphic : EventSystems.UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        // The mesh built by the last SetVerticesDirty.
        public VertexHelper mesh { get; private set; }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        /// <summary>
        /// Rebuilds the mesh at once, running OnPopulateMesh and then each mesh effect on the
        /// object, and stores it in mesh; Unity only marks the graphic for a later canvas rebuild.
        /// </summary>
        public void SetVerticesDirty()
        {
            VertexHelper vh = new VertexHelper();
            OnPopulateMesh(vh);
            foreach (BaseMeshEffect effect in gameObject.components.OfType<BaseMeshEffect>())
            {
                effect.ModifyMesh(vh);
            }
            mesh = vh;
        }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = rectTransform.rect;
            AddQuad(vh, r.x, r.y, r.width, r.height);
        }

        // Top-left, top-right, bottom-right, bottom-left.
        protected void AddQuad(VertexHelper vh, float x, float y, float width, float height)
        {
            vh.AddVert(new UIVertex { position = new Vector3(x, y + height), color = color });
            vh.AddVert(new UIVertex { position = new Vector3(x + width, y + height), color = color });
            vh.AddVert(new UIVertex { position = new Vector3(x + width, y), color = color });
            vh.AddVert(new UIVertex { position = new Vector3(x, y), color = color });
        }
    }

    public class Image : Graphic
    {
        float fill = 1;

        public Sprite sprite;
        public bool preserveAspect;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }

        public void SetNativeSize()
        {
            if (sprite != null)
            {
                rectTransform.sizeDelta = sprite.rect.size;
            }
        }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;

        /// <summary>
        /// Each character gets a fixed 10 by 10 quad in a row from the origin, with no font or
        /// layout, unlike Unity's Text.
        /// </summary>
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            for (int i = 0; i < text.Length; i++)
            {
                AddQuad(vh, i * 10, 0, 10, 10);
            }
        }
    }

    public class Button : EventSystems.UIBehaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    // Inertia: once let go, the velocity slows as Unity's default deceleration rate does.
    public class ScrollRect : EventSystems.UIBehaviour
    {
        public RectTransform content;
        public float horizontalNormalizedPosition;
        public Vector2 velocity;

        /// <summary>
        /// Only decays the velocity; unlike Unity, it never moves content or changes
        /// horizontalNormalizedPosition.
        /// </summary>
        void LateUpdate()
        {
            velocity = velocity * Mathf.Pow(0.135f, Time.deltaTime);
        }
    }

    public abstract class BaseMeshEffect : EventSystems.UIBehaviour
    {
        public Graphic graphic
        {
            get { return GetComponent<Graphic>(); }
        }

        public abstract void ModifyMesh(VertexHelper vh);
    }
}
