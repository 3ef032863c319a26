// Stand-in for the Unity engine: Animator, Animation, particles, NavMeshAgent, Android bridge (values only, nothing animates)
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> values = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => values[name] = value;
        public bool GetBool(string name) => values.TryGetValue(name, out var v) && v;
        public void SetTrigger(string name) => values[name] = true; // read back with GetBool
    }

    public class Animation : Behaviour
    {
        public string playing { get; private set; }
        public bool Play() => Play("");
        public bool Play(string animation) { playing = animation; return true; }
        public void Stop() => playing = null;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
    }

    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination { get; set; }
        public bool SetDestination(Vector3 target) { destination = target; return true; }
    }

    // Android's Java bridge: there is no Java VM here.
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className) => throw new PlatformNotSupportedException("AndroidJavaObject " + className);
        public T Call<T>(string methodName, params object[] args) => throw new PlatformNotSupportedException(methodName);
        public T GetStatic<T>(string fieldName) => throw new PlatformNotSupportedException(fieldName);
        public T CallStatic<T>(string methodName, params object[] args) => throw new PlatformNotSupportedException(methodName);
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
