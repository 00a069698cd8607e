// Stand-in for UnityEngine.AndroidJavaClass (Unity engine): a Java class on the phone (see AndroidJavaObject: no phone here).
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
