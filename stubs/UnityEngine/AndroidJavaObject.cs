// Stand-in for UnityEngine.AndroidJavaObject (Unity engine): a Java object on the phone; there is no phone here, so calls return default values (a blank object where an object is asked for, so that call chains go on).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly string _className;

        public AndroidJavaObject(string className, params object[] args)
        {
            _className = className;
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Result<T>(methodName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Result<T>(methodName);
        }

        public T Get<T>(string fieldName)
        {
            return Result<T>(fieldName);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Result<T>(fieldName);
        }

        public void Dispose()
        {
        }

        private T Result<T>(string member)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(_className + "." + member);
            }
            return default(T);
        }
    }
}
