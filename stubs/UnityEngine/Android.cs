// Stand-in for Unity's Java bridge (AndroidJavaClass/AndroidJavaObject) on a device that runs this
// build: the activity, its package manager and the package info, which holds no signing
// certificate because this build is not signed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaException : Exception { public AndroidJavaException(string m) : base(m) { } }

    public class AndroidJavaObject
    {
        internal readonly string className;
        internal readonly Dictionary<string, object> fields = new Dictionary<string, object>();
        internal readonly Dictionary<string, Func<object[], object>> methods = new Dictionary<string, Func<object[], object>>();
        internal AndroidJavaObject(string className) { this.className = className; }

        public T Call<T>(string method, params object[] args) =>
            methods.TryGetValue(method, out var m) ? (T)m(args) : throw new AndroidJavaException("java.lang.NoSuchMethodError: " + className + "." + method);
        public T Get<T>(string field) =>
            fields.TryGetValue(field, out object v) ? (T)v : throw new AndroidJavaException("java.lang.NoSuchFieldError: " + className + "." + field);
        public T GetStatic<T>(string field) =>
            Device.Statics(className).TryGetValue(field, out object v) ? (T)v : throw new AndroidJavaException("java.lang.NoSuchFieldError: " + className + "." + field);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    static class Device
    {
        const string Package = "com.example.tanchishelaizhan";

        internal static Dictionary<string, object> Statics(string className)
        {
            var s = new Dictionary<string, object>();
            if (className == "com.unity3d.player.UnityPlayer") s["currentActivity"] = Activity();
            if (className == "android.app.ApplicationPackageManager") s["GET_SIGNATURES"] = 64;
            return s;
        }

        static AndroidJavaObject Activity()
        {
            var activity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
            activity.methods["getPackageName"] = a => Package;
            activity.methods["getPackageManager"] = a =>
            {
                var pm = new AndroidJavaObject("android.app.ApplicationPackageManager");
                // The flags argument is ignored and signatures is always an empty array, whereas
                // Android fills it only when GET_SIGNATURES is asked for, and then with the signed
                // package's certificates.
                pm.methods["getPackageInfo"] = b =>
                {
                    if ((string)b[0] != Package) throw new AndroidJavaException("android.content.pm.PackageManager$NameNotFoundException: " + b[0]);
                    var info = new AndroidJavaObject("android.content.pm.PackageInfo");
                    info.fields["packageName"] = Package;
                    info.fields["signatures"] = new AndroidJavaObject[0];
                    return info;
                };
                return pm;
            };
            return activity;
        }
    }
}
