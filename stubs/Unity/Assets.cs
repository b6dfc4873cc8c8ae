// Stand-in for the Unity engine's assets: Resources.Load from the Resources folder beside the assemblies, text assets,
// and blank placeholders for art and sound (sprites, textures, audio clips), which are not here.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();

        public static string root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(root, path);
            if ((type == typeof(Object) || type == typeof(GameObject)) && File.Exists(file + ".prefab"))
            {
                if (!_prefabs.TryGetValue(path, out var prefab))
                {
                    prefab = PrefabLoader.Load(File.ReadAllText(file + ".prefab"));
                    _prefabs[path] = prefab;
                }
                return prefab;
            }
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                foreach (var ext in new[] { ".json", ".txt" })
                {
                    if (File.Exists(file + ext)) return new TextAsset(File.ReadAllText(file + ext)) { name = Path.GetFileName(path) };
                }
            }
            // Sprite, texture and clip requests give a blank placeholder for any path, even one
            // with no file, whereas Unity returns null for a missing resource.
            if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(1, 1) { name = path }, new Rect(0, 0, 1, 1), Vector2.zero);
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(1, 1) { name = path };
            if (type == typeof(AudioClip)) return new AudioClip { name = path };
            return null;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; private set; }

        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }

        public override string ToString() { return text; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // The bytes are kept, not decoded: nothing here draws.
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture?.name };
        }
    }

    public class AudioClip : Object
    {
        // A blank clip: a second of silence.
        public float length { get { return 1f; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        // The clips started with PlayOneShot, latest last.
        public List<AudioClip> oneShots { get; } = new List<AudioClip>();

        public void Play()
        {
            Report("play", clip);
            isPlaying = clip != null;
        }

        public void Stop()
        {
            Report("stop", clip);
            isPlaying = false;
        }

        public void Pause()
        {
            Report("pause", clip);
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Report("one-shot", clip);
            oneShots.Add(clip);
        }

        /// <summary>
        /// The volume scale is ignored here, whereas Unity plays the clip at that fraction of the
        /// source's volume.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { PlayOneShot(clip); }

        // Nothing is heard here: a line tells what the source was asked to do.
        void Report(string action, AudioClip played) { Debug.LogFormat("[AudioSource] {0}: {1} {2}", gameObject.name, action, played?.name); }
    }
}
