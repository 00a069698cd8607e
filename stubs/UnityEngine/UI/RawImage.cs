// Stand-in for UnityEngine.UI.RawImage (Unity UI): a texture on a canvas.
namespace UnityEngine.UI
{
    public class RawImage : Graphic
    {
    }
}
