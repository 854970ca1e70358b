// Stand-in for the engine's bridge to Android (AndroidJavaClass, AndroidJavaObject) over a stand-in
// device, which isn't rebuilt here: only the calls that LinkOpener makes. The device has no
// installed packages unless a test's own call adds one.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidDevice
    {
        public readonly List<string> installedPackages = new List<string>();

        public static AndroidDevice instance { get { return Engine.Service<AndroidDevice>(); } }
    }

    public class AndroidJavaObject
    {
        readonly object value;

        internal AndroidJavaObject(object value)
        {
            this.value = value;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "getPackageManager": return (T)(object)new AndroidJavaObject(AndroidDevice.instance);
                case "getInstalledPackages": return (T)(object)new AndroidJavaObject(((AndroidDevice)value).installedPackages.ToArray());
                case "size": return (T)(object)((string[])value).Length;
                case "get": return (T)(object)new AndroidJavaObject(((string[])value)[(int)args[0]]);
                default: throw new InvalidOperationException("No method " + methodName);
            }
        }

        public T Get<T>(string fieldName)
        {
            if (fieldName != "packageName")
                throw new InvalidOperationException("No field " + fieldName);
            return (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName)
        {
            if (fieldName != "currentActivity")
                throw new InvalidOperationException("No field " + fieldName);
            return (T)(object)new AndroidJavaObject(null);
        }
    }
}
