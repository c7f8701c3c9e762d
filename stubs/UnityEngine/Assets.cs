// Stand-in for Unity's engine: assets (textures, fonts, materials, sounds, animations), renderers,
// audio sources and Resources. Missing art is a blank placeholder named after its path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = new Vector2(1f, 1f);
        public Color color = Color.white;

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
            mainTextureScale = source.mainTextureScale;
            color = source.color;
        }
    }

    public class Font : Object
    {
        public Material material = new Material();
    }

    public class Renderer : Component
    {
        private Material instance;

        public bool enabled = true;
        public Material sharedMaterial;

        /// <summary>This renderer's own copy of the shared material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (instance == null)
                    sharedMaterial = instance = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
                return instance;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class AudioClip : Object
    {
        /// <summary>Length in seconds.</summary>
        public float length = 0.5f;
    }

    /// <summary>Plays in real time: isPlaying holds from Play until the clip's length has passed, or for ever when looping.</summary>
    public class AudioSource : Behaviour
    {
        private float end = -1f;
        private bool playing;

        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public int priority = 128;
        public bool playOnAwake = true;

        public bool isPlaying
        {
            get { return playing && (loop || Time.realtimeSinceStartup < end); }
        }

        public void Play()
        {
            if (clip == null)
                return;
            Start(clip);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null)
                Start(oneShot);
        }

        private void Start(AudioClip sound)
        {
            playing = true;
            end = Time.realtimeSinceStartup + sound.length;
            Host.Note("sound", sound.name + (volume == 1f ? string.Empty : string.Format(" (volume {0:0.###})", volume)));
        }

        public void Pause() { playing = false; }

        public void Stop() { playing = false; }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    /// <summary>Load returns the asset the host registered at the path, else a blank placeholder of the asked kind.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Host.FindAsset(path);
            if (asset == null && !loaded.TryGetValue(path + "|" + systemTypeInstance.Name, out asset))
            {
                if (systemTypeInstance == typeof(GameObject))
                {
                    GameObject prefab = new GameObject(path);
                    Host.RegisterAsset(path, prefab);
                    asset = prefab;
                }
                else
                    asset = (Object)Activator.CreateInstance(systemTypeInstance == typeof(Texture) ? typeof(Texture2D) : systemTypeInstance);
                asset.name = path;
                loaded[path + "|" + systemTypeInstance.Name] = asset;
            }
            string kind = systemTypeInstance == typeof(GameObject) ? "prefab" : systemTypeInstance == typeof(AudioClip) ? "sound" : "texture";
            Host.Note("load " + kind, path);
            return asset;
        }

        /// <summary>Placeholders that were loaded are let go; the next Load makes new ones.</summary>
        public static void UnloadUnusedAssets()
        {
            loaded.Clear();
        }
    }
}
