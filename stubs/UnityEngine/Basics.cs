// Stand-in for the Unity engine: vectors, time, input, random numbers, the log, resources, saved
// preferences, the platform and the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }

        public Vector3 normalized
        {
            get
            {
                float length = Distance(this, new Vector3());
                return length > 0.00001f ? this * (1 / length) : new Vector3();
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta || distance == 0) return target;
            return current + (target - current) * (maxDistanceDelta / distance);
        }
    }

    /// <summary>Each frame is one fixed step of Engine.FrameSeconds.</summary>
    public static class Time
    {
        public static float time { get { return (float)(Engine.frames * (double)Engine.FrameSeconds); } }
        public static float deltaTime { get { return Engine.FrameSeconds; } }
        public static float fixedDeltaTime { get { return Engine.FrameSeconds; } }
    }

    public enum TouchPhase { Moved }

    public struct Touch
    {
        public TouchPhase phase;
    }

    /// <summary>The mouse path: the host sets the pointer's position; there are no touches.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { return new Touch(); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) { return random.Next(min, max); }

        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Resources
    {
        /// <summary>The prefab the host registered under that path, else null.</summary>
        public static Object Load(string path) { return Engine.Load(path); }
    }

    /// <summary>Kept as key=value lines in a small file, so that a later start sees them.</summary>
    public static class PlayerPrefs
    {
        public static string FilePath = "playerprefs.txt";

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Read().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
        }

        static Dictionary<string, int> Read()
        {
            if (!File.Exists(FilePath)) return new Dictionary<string, int>();
            return File.ReadAllLines(FilePath).Select(line => line.Split('='))
                .ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));
        }
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public static class Application
    {
        /// <summary>Set by the host.</summary>
        public static RuntimePlatform platform;

        /// <summary>Prints the address, which a phone would open.</summary>
        public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
    }

    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }
}
