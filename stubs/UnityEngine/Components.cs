// A stand-in for the Unity engine: the built-in components and assets that the game's scripts
// use. Renderers, text and sound hold their values and draw or play nothing; colliders are plain
// boxes (see Engine for the triggers).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Sprite : Object { }

    public class Mesh : Object { }

    public class Collider : Behaviour
    {
        /// <summary>A collider that is not a trigger stops a CharacterController.</summary>
        public bool isTrigger;

        internal virtual Vector3 Size => Vector3.one;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 Size => size;
    }

    public class CharacterController : Collider
    {
        /// <summary>The box of Unity's default capsule: radius 0.5, height 2.</summary>
        internal override Vector3 Size => new Vector3(1, 2, 1);

        /// <summary>Moves its transform, axis by axis, short of the colliders that are not triggers.</summary>
        public void Move(Vector3 motion)
        {
            foreach (Vector3 step in new[] { new Vector3(motion.x, 0, 0), new Vector3(0, motion.y, motion.z) })
            {
                transform.position += step;
                if (Engine.Blocked(this)) transform.position -= step;
            }
        }
    }

    public class Rigidbody : Component { }

    public class Renderer : Behaviour
    {
        public Material material;
        public Material[] materials;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public float startWidth, endWidth;
        public Color startColor;

        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color;
    }

    public class CanvasRenderer : Component { }

    public class Animation : Behaviour { }

    public class Animator : Behaviour { }

    /// <summary>No sound: Play and Stop do nothing, and time is a plain value.</summary>
    public class AudioSource : Behaviour
    {
        public float time;

        public void Play() { }

        public void Stop() { }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }
}
