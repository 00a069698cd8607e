// A loaded scene of the engine stand-in (not Unity API).
namespace StandIn
{
    internal sealed class SceneData
    {
        internal readonly string name;
        internal readonly int index;

        internal SceneData(string name, int index)
        {
            this.name = name;
            this.index = index;
        }
    }
}
