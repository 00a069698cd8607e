// Stand-in for UnityEngine.Camera (Unity engine): maps screen points to the world as an orthographic camera looking along +z.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public bool orthographic { get; set; }

        public float orthographicSize { get; set; }

        public Camera()
        {
            orthographicSize = 5f;
        }

        // The first enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in StandIn.Engine.Objects())
                {
                    foreach (Component c in go.components)
                    {
                        Camera camera = c as Camera;
                        if (camera != null && camera.isActiveAndEnabled && go.CompareTag("MainCamera"))
                        {
                            return camera;
                        }
                    }
                }
                return null;
            }
        }

        // z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Unlike Unity, this ignores orthographic and rotation: every camera maps points as an
            // unrotated orthographic one.
            float worldHeight = orthographicSize * 2f;
            float worldWidth = worldHeight * Screen.width / Screen.height;
            Vector3 eye = transform.position;
            return new Vector3(
                eye.x + (position.x / Screen.width - 0.5f) * worldWidth,
                eye.y + (position.y / Screen.height - 0.5f) * worldHeight,
                eye.z + position.z);
        }
    }
}
