// Stand-in for UnityEngine.SystemLanguage (Unity engine): the phone's language (values as in Unity).
namespace UnityEngine
{
    public enum SystemLanguage
    {
        English = 10,
        Polish = 27
    }
}
