// Stand-in for the Unity engine's built-in components (renderers, animator, particles, sound,
// 2D physics shapes) and its UI, event and pointer types. Plain state that the scripts read and
// write; sounds and animations print a line instead of playing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        public string state;
        public void Play(string stateName)
        {
            state = stateName;
            Console.WriteLine("[anim] " + gameObject.name + ": " + stateName);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        /// <summary>
        /// Only flips the flag; Unity's Play also starts child particle systems.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// isPlaying stays true until Stop, whatever the clip or loop, while Unity clears it when a
        /// non-looping clip ends.
        /// </summary>
        public bool loop, isPlaying;
        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("[sound] " + clip?.name);
        }
        public void Stop()
        {
            if (isPlaying) Console.WriteLine("[sound stop] " + clip?.name);
            isPlaying = false;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public class PolygonCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Collision2D(GameObject other) { gameObject = other; }
    }

    namespace Events
    {
        public class UnityEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void RemoveAllListeners() => listeners.Clear();
            public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
        }
    }

    namespace EventSystems
    {
        public class PointerEventData { }

        public interface IPointerClickHandler
        {
            void OnPointerClick(PointerEventData eventData);
        }
    }

    namespace UI
    {
        public class Graphic : Behaviour
        {
            public Color color = Color.white;
            public RectTransform rectTransform => transform as RectTransform;
        }

        public class Image : Graphic
        {
            public Sprite sprite;
        }

        public class RawImage : Graphic
        {
            public Texture texture;
        }

        public class Text : Graphic
        {
            public string text = "";
        }

        /// <summary>
        /// Nothing in this stub fires onClick or reads interactable; Unity's Button invokes onClick
        /// on a click only while interactable.
        /// </summary>
        public class Button : Behaviour
        {
            public bool interactable = true;
            public Events.UnityEvent onClick = new Events.UnityEvent();
        }

        public class CanvasScaler : Behaviour
        {
            public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
            public ScaleMode uiScaleMode;
            public Vector2 referenceResolution = new Vector2(800, 600);
            public float matchWidthOrHeight;
        }
    }
}
