// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject): a device that records the
// calls made on an object. A static field reads as its own name; startActivity prints the intent.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        // A builder call answers with the object itself, as Intent's setters do.
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return this is T self ? self : default;
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "startActivity") EngineHost.Print("startActivity: " + args[0]);
        }

        public T GetStatic<T>(string fieldName)
        {
            var name = className + "." + fieldName;
            return (T)(typeof(T) == typeof(string) ? name : (object)new AndroidJavaObject(name));
        }

        public override string ToString() { return className + " { " + string.Join("; ", calls) + " }"; }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
