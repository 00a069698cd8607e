/*
 * A resource entry pairing a name with a URI string.
 */
namespace RallaLia.DiceBreaker
{
    public class ManifestResource
    {
        public string Name;
        public string Uri;
    }
}
