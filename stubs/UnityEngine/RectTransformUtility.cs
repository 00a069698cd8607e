// Stand-in for UnityEngine.RectTransformUtility (Unity engine): screen points in a rectangle's own coordinates, as on an overlay canvas (a screen pixel is a world unit).
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Quaternion r = rect.rotation;
            Vector3 local = new Quaternion(-r.x, -r.y, -r.z, r.w) * ((Vector3)screenPoint - rect.position);
            Vector3 scale = rect.lossyScale;
            localPoint = new Vector2(local.x / scale.x, local.y / scale.y);
            return true;
        }
    }
}
