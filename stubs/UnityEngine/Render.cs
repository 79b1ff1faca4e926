// Stand-in for the Unity engine's rendering, audio and animation: these keep their state
// (playing, time, volume, colour) and draw or sound nothing. Missing art is a blank placeholder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width = 64, height = 64;
    }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public void ReadPixels(Rect source, int x, int y) { }
        public void Apply() { }
        /// <summary>
        /// Gives an empty array here, where Unity returns the image encoded as PNG.
        /// </summary>
        public byte[] EncodeToPNG() => new byte[0];
    }
    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }
    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader in this stub, unlike Unity, which returns null for a shader
        /// it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }
    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public void SetColor(string n, Color c) => properties[n] = c;
        public void SetFloat(string n, float f) => properties[n] = f;
        public void SetVector(string n, Vector4 v) => properties[n] = v;
        public void SetTextureOffset(string n, Vector2 v) => properties[n + "_ST_offset"] = v;
        public void SetTextureScale(string n, Vector2 v) => properties[n + "_ST_scale"] = v;
    }
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }
    public static class GL
    {
        public static void SetRevertBackfacing(bool revert) { }
    }
    public static class Gizmos
    {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material();
        /// <summary>
        /// Returns the shared material itself, where Unity's getter copies it for this renderer on
        /// first use, so a change here reaches every renderer that shares it.
        /// </summary>
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
    }
    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer
    {
        public float startWidth = 1, time = 1;
    }
    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public void Optimize() { }
    }
    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }
    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, aspect = 16f / 9f;
        public int cullingMask = -1;
        public Rect rect = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture;
        public Matrix4x4 projectionMatrix;
        public void ResetAspect() => aspect = (float)Screen.width / Screen.height;
        public void ResetProjectionMatrix() { }
        public void ResetWorldToCameraMatrix() { }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public Font font;
        public int fontSize;
    }
    public class GUITexture : Behaviour
    {
        public Color color = Color.white;
        public Rect pixelInset;
        public Texture texture;
    }
    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }
    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, time;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; time = 0; }
        /// <summary>
        /// Does nothing, while Unity plays the clip once. Only Play and Stop set isPlaying, so a
        /// source stays playing until Stop instead of ending with its clip as in Unity.
        /// </summary>
        public void PlayOneShot(AudioClip c) { }
        public void Stop() { isPlaying = false; time = 0; }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum AnimationBlendMode { Blend, Additive }
    public class AnimationClip : Object
    {
        public float length = 1;
    }
    public class AnimationState
    {
        public string name;
        public float time, speed = 1, length = 1;
        public WrapMode wrapMode;
        public AnimationBlendMode blendMode;
    }
    /// <summary>Keeps which clip plays and its time; clips are named by the scene builder (any name asked for is made on first use).</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        public WrapMode wrapMode;
        string playing;
        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }
        public bool isPlaying => playing != null;
        public bool IsPlaying(string name) => playing == name;
        public bool Play() { playing = clip != null ? clip.name : "default"; return true; }
        public bool Play(string name) { playing = name; this[name].time = 0; return true; }
        public void CrossFade(string name, float fade) => playing = name;
        public void Stop() => playing = null;
        public void Stop(string name) { if (playing == name) playing = null; }
        public void Rewind() { foreach (var s in states.Values) s.time = 0; }
        public void Rewind(string name) => this[name].time = 0;
        public void Sample() { }
    }
}
