// Stand-in for Unity's camera, renderers and sound: Camera.main with orthographic maths; LineRenderer,
// SpriteRenderer, Material, Shader, Sprite, Texture2D, ParticleSystem, AudioSource and AudioClip only
// hold what is set on them. Nothing is drawn or played; missing art is a blank placeholder.
using System;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize = 5f;

        // The active camera of the scene.
        public static Camera main
        {
            get
            {
                // Takes the first active object with a Camera in the host's order, tagged or not,
                // where Unity's Camera.main wants the MainCamera tag.
                foreach (var o in EngineHost.objects)
                {
                    var camera = o.activeInHierarchy ? o.GetComponent<Camera>() : null;
                    if (camera != null) return camera;
                }
                return null;
            }
        }

        float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(Screen.width / 2f + (p.x - c.x) / UnitsPerPixel, Screen.height / 2f + (p.y - c.y) / UnitsPerPixel, p.z - c.z);
        }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public enum LineTextureMode { Stretch, Tile }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = { new Vector3(0, 0, 0), new Vector3(0, 0, 1) };
        public Color startColor = Color.white, endColor = Color.white;
        public float startWidth = 1, endWidth = 1;
        public int numCapVertices, numCornerVertices;
        public LineTextureMode textureMode;

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always returns a new Shader, even for a name that exists nowhere, where Unity's
        /// Shader.Find returns null.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Material(Shader shader) { this.shader = shader; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; } = new Texture2D(1, 1);
        Sprite() { }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class AudioClip : Object
    {
        AudioClip() { }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
