// A plain stand-in for the Unity engine: rendering, audio, animation, particles and lights hold their values and state
// (enabled, isPlaying, Animator parameters) and draw and play nothing. There is no art: clips, materials and textures
// are blank placeholders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object { }

    public class RenderTexture : Object { }

    public class AudioClip : Object
    {
        public float length;
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    /// <summary>Plays nothing; isPlaying holds from Play until the clip's length has passed, or until Stop (for a loop).</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, spatialBlend, dopplerLevel = 1f, maxDistance = 500f;
        public bool loop;
        public AudioRolloffMode rolloffMode;
        bool playing;
        float startedAt;

        public bool isPlaying => playing && clip != null && (loop || Time.time - startedAt < clip.length);

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
        }

        public void Stop() { playing = false; }
    }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    /// <summary>Keeps its parameters; IK and look-at targets are not drawn.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
        public void SetLookAtPosition(Vector3 lookAtPosition) { }
        public void SetLookAtWeight(float weight, float bodyWeight = 0f, float headWeight = 1f, float eyesWeight = 0f, float clampWeight = 0.5f) { }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public float fieldOfView = 60f, nearClipPlane = 0.3f;

        static readonly List<Camera> cameras = new List<Camera>();

        static Camera() { Engine.Resetting += cameras.Clear; }

        public Camera() { cameras.Add(this); }

        /// <summary>The first enabled camera on an active object tagged "MainCamera" (looked up among the cameras, which a
        /// billboard asks for every frame).</summary>
        public static Camera main
        {
            get
            {
                cameras.RemoveAll(c => c.destroyed);
                foreach (Camera c in cameras)
                {
                    if (!c.go.isAsset && c.go.activeInHierarchy && c.enabled && c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }
    }

    public class Skybox : Behaviour
    {
        public Material material;
    }

    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f);
        public float intensity = 1f, range = 10f;
        public LightShadows shadows;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;

        /// <summary>Without meshes, a renderer's bounds are the unit box of its object, scaled and placed.</summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        readonly Dictionary<int, float> blendShapes = new Dictionary<int, float>();

        public float GetBlendShapeWeight(int index) => blendShapes.TryGetValue(index, out float w) ? w : 0f;
        public void SetBlendShapeWeight(int index, float value) { blendShapes[index] = value; }
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            if (index >= positions.Length) System.Array.Resize(ref positions, index + 1);
            positions[index] = position;
        }
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f, startWidth = 1f, minVertexDistance = 0.1f;
    }

    /// <summary>Emits nothing; isPlaying is what Play and Stop last set.</summary>
    public class ParticleSystem : Component
    {
        bool playing;

        public bool isPlaying => playing;
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }

    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; }
        public static float fogDensity { get; set; }
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static float ambientIntensity { get; set; } = 1f;
        public static float reflectionIntensity { get; set; } = 1f;
        public static Material skybox { get; set; }
    }

    public static class QualitySettings
    {
        static int level = 3;

        public static string[] names => new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = Mathf.Clamp(index, 0, names.Length - 1); }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
