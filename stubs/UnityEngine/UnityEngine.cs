// Stand-in for the Unity engine's services that the scripts call: time, randomness, saved settings,
// resources, sounds and animations. What a person would hear or see outside the screen is one printed line.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class TextAsset : Object
    {
        public readonly string text;

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public class AudioSource : Component
    {
        public void Play()
        {
            Console.WriteLine("sound: " + name + " plays");
        }

        public void Stop()
        {
            Console.WriteLine("sound: " + name + " stops");
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Console.WriteLine("sound: " + name + " plays " + clip.name);
        }
    }

    public class Animator : Component
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The max is left out.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and are lost when the program ends; Unity's PlayerPrefs saves
        /// them to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return ints.GetValueOrDefault(key);
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    // Reads Resources/NAME.* beside the program.
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            string[] files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*");
            // Only text assets load here; a Sprite, AudioClip or any other type gives null even
            // when the file exists, unlike Unity.
            return files.Length > 0 && systemTypeInstance == typeof(TextAsset) ? new TextAsset(File.ReadAllText(files[0])) { name = path } : null;
        }
    }

    public static class Application
    {
        // The scene switches after the frame.
        public static void LoadLevel(string name)
        {
            Engine.next = name;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open: " + url);
        }
    }
}
