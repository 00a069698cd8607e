// Stand-in for UnityEngine.CanvasGroup (Unity engine): lets a UI subtree block or pass the pointer (read by StandIn.Pointer).
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public CanvasGroup()
        {
            blocksRaycasts = true;
            interactable = true;
        }

        public bool blocksRaycasts { get; set; }

        public bool interactable { get; set; }
    }
}
