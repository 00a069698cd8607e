// Stand-in for UnityEngine.Shader (Unity engine): numbers for shader property names, the same number for the same name.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, int> Ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            int id;
            if (!Ids.TryGetValue(name, out id))
            {
                id = Ids.Count + 1;
                Ids[name] = id;
            }
            return id;
        }
    }
}
