/*
 * Pairs a version string with the resources listed for it.
 */
namespace RallaLia.DiceBreaker
{
    public class VersionManifest
    {
        public string Version;
        public ManifestResource[] Resources;
    }
}
