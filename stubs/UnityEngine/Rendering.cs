// Stand-ins for the engine's rendering, effect, sound and camera types (see shared/engine.md). They
// draw nothing; they hold what the scripts set and read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture(string name) => this.name = name;
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(string name) : base(name)
        {
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Color color = new Color(1, 1, 1);
        public Texture mainTexture;

        public Material(string name) => this.name = name;

        public void SetTexture(string name, Texture value) => textures[name] = value;

        public Texture GetTexture(string name) => textures.GetValueOrDefault(name);
    }

    public class Renderer : Component
    {
        Material materialField;

        public bool enabled = true;

        /// <summary>Made on first read; assigning replaces it.</summary>
        public Material material
        {
            get => materialField ??= new Material(gameObject.name);
            set => materialField = value;
        }

        /// <summary>Nothing is culled: seen while enabled and active.</summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        public float widthMultiplier = 1;
    }

    public class ParticleSystem : Component
    {
        public float emissionRate;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play() => isPlaying = true;

        /// <summary>
        /// The clip name is ignored and the result is always true. Unity plays the named clip and
        /// returns false when the Animation holds no clip by that name.
        /// </summary>
        public bool Play(string animation) => isPlaying = true;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public static class Graphics
    {
        /// <summary>
        /// Copies nothing in this stub. Unity's Blit draws source into dest through the material's
        /// shader.
        /// </summary>
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
        {
        }
    }

    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    public struct Rect
    {
    }

    [Serializable]
    public class GUIStyle
    {
    }

    public static class QualitySettings
    {
        static int level;

        public static string[] names { get; } = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };

        public static int GetQualityLevel() => level;

        public static void SetQualityLevel(int index) => level = index;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
