// Stand-in for UnityEngine.Collider2D (Unity engine): a 2D shape that can be hit; there is no physics here.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }
}
