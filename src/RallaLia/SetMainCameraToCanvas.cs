/*
 * Switches this canvas to ScreenSpaceCamera and points it at the registered MainCamera, both on
 * Awake and after each scene load.
 */
using UnityEngine;
using UnityEngine.Advertisements;

namespace RallaLia
{
    public class SetMainCameraToCanvas : MonoBehaviour
    {
        Canvas _canvas;

        public void Awake()
        {
            SetCamera();
        }

        void SetCamera()
        {
            // If no MainCamera is registered yet, the canvas is left unchanged until the next
            // scene load.
            if (MainCamera.Instance == null)
                return;

            _canvas = GetComponent<Canvas>();
            _canvas.renderMode = RenderMode.ScreenSpaceCamera;

            _canvas.worldCamera = MainCamera.Instance.Camera;
        }

        public void OnLevelWasLoaded(int level)
        {
            SetCamera();
        }
    }
}
