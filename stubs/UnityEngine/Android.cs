// Stand-in for Unity's Android JNI classes (AndroidJavaObject, AndroidJavaClass, AndroidJNI,
// AndroidJNIHelper). There is no Java VM here: each constructor and call is recorded (class, method,
// arguments) where the host can read it, and printed one line each. A call whose result is an
// AndroidJavaObject returns a new stand-in object; any other result is the answer the host set for
// that class and method, else the type's default.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>One recorded JNI call: the object it was made on, the method ("new" for a constructor) and the arguments.</summary>
        public class JniCall
        {
            public AndroidJavaObject Target;
            public string ClassName, Method;
            public object[] Args;
            public override string ToString() { return ClassName + "." + Method + "(" + string.Join(", ", Args.Select(a => a is Array ? "[" + string.Join(", ", ((Array)a).Cast<object>()) + "]" : a)) + ")"; }
        }

        /// <summary>Every call in order.</summary>
        public static readonly List<JniCall> Calls = new List<JniCall>();
        static readonly Dictionary<string, object> answers = new Dictionary<string, object>();
        static AndroidJavaObject() { Engine.Resetting += () => { Calls.Clear(); answers.Clear(); }; }

        /// <summary>What a call of className.method answers, where it answers no object.</summary>
        public static void SetAnswer(string className, string method, object answer) { answers[className + "." + method] = answer; }

        public string ClassName { get; private set; }

        public AndroidJavaObject(string className, params object[] args) : this(className, true, args) { }

        protected AndroidJavaObject(string className, bool record, object[] args)
        {
            ClassName = className;
            if (record) this.record("new", args);
        }

        void record(string method, object[] args)
        {
            var call = new JniCall { Target = this, ClassName = ClassName, Method = method, Args = args };
            Calls.Add(call);
            Console.WriteLine("JNI: " + call);
        }

        T answer<T>(string method, object[] args)
        {
            record(method, args);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(ClassName + "." + method + "()", false, new object[0]);
            object value;
            return answers.TryGetValue(ClassName + "." + method, out value) ? (T)value : default(T);
        }

        public void Call(string methodName, params object[] args) { record(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return answer<T>(methodName, args); }
        public void CallStatic(string methodName, params object[] args) { record(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return answer<T>(methodName, args); }
        public T GetStatic<T>(string fieldName) { return answer<T>(fieldName, new object[0]); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, false, new object[0]) { }
    }

    public static class AndroidJNI
    {
        public static int AttachCurrentThread() { return 0; }
    }

    public static class AndroidJNIHelper
    {
        public static bool debug { get; set; }
    }
}
