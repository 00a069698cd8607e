// Stand-in for UnityEngine.Assertions.Assert (Unity engine): the game imports the namespace but calls none of its checks.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
