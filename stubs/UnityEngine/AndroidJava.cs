// Stand-in for Unity's Android Java bridge (a device API): Java objects keep the values set on them
// through Call, static fields answer their own names, and starting an activity prints the intent.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;
        readonly List<string> values = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        /// <summary>
        /// Unlike Unity, which calls the Java method and returns its result, this ignores
        /// methodName, keeps the arguments as text and returns this object cast to T.
        /// </summary>
        public T Call<T>(string methodName, params object[] args)
        {
            foreach (object arg in args)
            {
                values.Add(Convert.ToString(arg));
            }
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("[android] " + methodName + " " + string.Join(" ", Array.ConvertAll(args, Convert.ToString)));
        }

        public T GetStatic<T>(string fieldName)
        {
            return typeof(T) == typeof(string) ? (T)(object)fieldName : (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            AndroidJavaObject result = new AndroidJavaObject(className + "." + methodName);
            foreach (object arg in args)
            {
                result.values.Add(Convert.ToString(arg));
            }
            return (T)(object)result;
        }

        public override string ToString()
        {
            return className + "(" + string.Join(", ", values) + ")";
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
