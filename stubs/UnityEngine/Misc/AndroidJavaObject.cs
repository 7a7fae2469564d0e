// Stand-in for UnityEngine.AndroidJavaObject: a Java object on Android. Here it only records what was done to it,
// and a call with no result (e.g. startActivity) prints the call with everything recorded on its arguments.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string _className;
        private readonly List<string> _calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            _className = args.Length == 0 ? className : className + "(" + Join(args) + ")";
        }

        /// <summary>
        /// Records the call; a call that returns an object (the builder-style setters) returns this object.
        /// </summary>
        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            _calls.Add(methodName + "(" + Join(args) + ")");
            return typeof(ReturnType) == typeof(AndroidJavaObject) ? (ReturnType)(object)this : default(ReturnType);
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("[Android] " + this + "." + methodName + "(" + Join(args) + ")");
        }

        /// <summary>
        /// A static string field gives its own name; an object field gives an object named after it.
        /// </summary>
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (typeof(FieldType) == typeof(string))
            {
                return (FieldType)(object)fieldName;
            }
            return typeof(FieldType) == typeof(AndroidJavaObject) ? (FieldType)(object)new AndroidJavaObject(_className + "." + fieldName) : default(FieldType);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return typeof(ReturnType) == typeof(AndroidJavaObject) ? (ReturnType)(object)new AndroidJavaObject(_className + "." + methodName, args) : default(ReturnType);
        }

        public override string ToString()
        {
            return _calls.Count == 0 ? _className : _className + "[" + string.Join(", ", _calls) + "]";
        }

        private static string Join(object[] args)
        {
            return string.Join(", ", args.Select(arg => arg is string ? "\"" + arg + "\"" : Convert.ToString(arg)));
        }
    }
}
