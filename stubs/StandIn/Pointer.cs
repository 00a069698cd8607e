// The touch screen and the renderer of the engine stand-in (not Unity API): taps, held presses, drags and value changes by object name, and the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace StandIn
{
    public static class Pointer
    {
        private const int DragSteps = 5;

        public static bool Tap(string objectName)
        {
            return Hold(objectName, 0f);
        }

        // Pointer down, the game run for that long, pointer up and click, sent as Unity's event system does: to the nearest object up the hierarchy that handles each.
        public static bool Hold(string objectName, float seconds)
        {
            GameObject target = Find(objectName);
            if (target == null)
            {
                return false;
            }
            if (!Blocked(target))
            {
                PointerEventData data = NewEvent(target);
                GameObject pressed = Send<IPointerDownHandler>(Handler<IPointerDownHandler>(target), data, delegate (IPointerDownHandler h) { h.OnPointerDown(data); })
                    ?? ClickHandler(target);
                // With seconds at 0 no frame runs, so down, up and click all arrive within one
                // frame here, while in Unity a release comes in a later frame than its press.
                Engine.Run(seconds);
                Send<IPointerUpHandler>(pressed, data, delegate (IPointerUpHandler h) { h.OnPointerUp(data); });
                if (pressed != null && pressed == ClickHandler(target))
                {
                    Click(pressed, data);
                }
            }
            return true;
        }

        // Pointer down, begin drag, a few drag steps (dx, dy in screen pixels), pointer up and end drag.
        public static bool Drag(string objectName, float dx, float dy)
        {
            GameObject target = Find(objectName);
            if (target == null)
            {
                return false;
            }
            if (!Blocked(target))
            {
                PointerEventData data = NewEvent(target);
                GameObject pressed = Send<IPointerDownHandler>(Handler<IPointerDownHandler>(target), data, delegate (IPointerDownHandler h) { h.OnPointerDown(data); });
                // Unlike Unity's input module, the press sends no InitializePotentialDrag, begin
                // drag comes at once with no drag threshold, and the release sends no drop to the
                // object under the pointer.
                GameObject dragged = Handler<IDragHandler>(target);
                Send<IBeginDragHandler>(dragged, data, delegate (IBeginDragHandler h) { h.OnBeginDrag(data); });
                Vector2 step = new Vector2(dx / DragSteps, dy / DragSteps);
                for (int i = 0; i < DragSteps; i++)
                {
                    data.delta = step;
                    data.position = data.position + step;
                    Send<IDragHandler>(dragged, data, delegate (IDragHandler h) { h.OnDrag(data); });
                }
                Send<IPointerUpHandler>(pressed, data, delegate (IPointerUpHandler h) { h.OnPointerUp(data); });
                Send<IEndDragHandler>(dragged, data, delegate (IEndDragHandler h) { h.OnEndDrag(data); });
            }
            return true;
        }

        public static bool Set(string objectName, string value)
        {
            GameObject target = Find(objectName);
            if (target == null)
            {
                return false;
            }
            Slider slider = target.GetComponent<Slider>();
            Dropdown dropdown = target.GetComponent<Dropdown>();
            if (slider != null)
            {
                slider.value = float.Parse(value, CultureInfo.InvariantCulture);
            }
            else if (dropdown != null)
            {
                dropdown.value = int.Parse(value, CultureInfo.InvariantCulture);
            }
            return slider != null || dropdown != null;
        }

        public static string PrintScreen()
        {
            StringBuilder screen = new StringBuilder();
            foreach (GameObject go in Engine.Hierarchy())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    Text text = c as Text;
                    Image image = c as Image;
                    if (text != null && text.enabled)
                    {
                        screen.AppendFormat("Text {0}: {1}\n", go.name, (text.text ?? "").Replace("\n", "\\n"));
                    }
                    else if (c is Button && ((Button)c).enabled)
                    {
                        screen.AppendFormat("Button {0}\n", go.name);
                    }
                    else if (image != null && image.enabled && image.fillSet)
                    {
                        string owner = go.transform.parent != null ? go.transform.parent.name + "/" : "";
                        screen.AppendFormat(CultureInfo.InvariantCulture, "Fill {0}{1}: {2:0.##}\n", owner, go.name, image.fillAmount);
                    }
                }
            }
            return screen.ToString();
        }

        // The active object with that name, the most recently created first; "NAME#N" is the N-th of those named alike, in creation order.
        private static GameObject Find(string objectName)
        {
            int hash = objectName.LastIndexOf('#');
            int n;
            if (hash > 0 && int.TryParse(objectName.Substring(hash + 1), out n))
            {
                objectName = objectName.Substring(0, hash);
            }
            else
            {
                n = 0;
            }
            List<GameObject> named = new List<GameObject>();
            foreach (GameObject go in Engine.Objects())
            {
                if (go.name == objectName && go.activeInHierarchy)
                {
                    named.Add(go);
                }
            }
            named.Sort(delegate (GameObject a, GameObject b) { return a.serial.CompareTo(b.serial); });
            if (n == 0)
            {
                return named.Count > 0 ? named[named.Count - 1] : null;
            }
            return n <= named.Count ? named[n - 1] : null;
        }

        private static PointerEventData NewEvent(GameObject target)
        {
            // Only a hit world position is set. The event's position is the screen centre whatever
            // the target, the raycasts name no object, and pointerPress and pointerDrag stay
            // unset, whereas Unity fills them from the real pointer.
            PointerEventData data = new PointerEventData(null);
            RaycastResult hit = new RaycastResult();
            hit.worldPosition = target.transform.position;
            data.pointerId = 0;
            data.position = new Vector2(Screen.width / 2f, Screen.height / 2f);
            data.pressPosition = data.position;
            data.delta = Vector2.zero;
            data.pointerCurrentRaycast = hit;
            data.pointerPressRaycast = hit;
            return data;
        }

        // A CanvasGroup up the hierarchy that does not block raycasts lets the pointer through the object.
        // So does a disabled 2D collider: the physics raycaster hits only enabled ones.
        private static bool Blocked(GameObject target)
        {
            // The named object is reached directly, so an object drawn over it does not catch the
            // pointer as it would in Unity's raycast, and an Image's raycastTarget is not checked.
            Collider2D collider = Engine.FindComponent(target, typeof(Collider2D)) as Collider2D;
            if (collider != null && !collider.enabled)
            {
                return true;
            }
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                CanvasGroup group = Engine.FindComponent(t.gameObject, typeof(CanvasGroup)) as CanvasGroup;
                if (group != null && !group.blocksRaycasts)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool Interactable(GameObject target)
        {
            // The walk does not stop at a CanvasGroup with ignoreParentGroups set, as Unity's
            // Selectable does, so groups above it still count.
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                CanvasGroup group = Engine.FindComponent(t.gameObject, typeof(CanvasGroup)) as CanvasGroup;
                if (group != null && !group.interactable)
                {
                    return false;
                }
            }
            return true;
        }

        private static List<T> Handlers<T>(GameObject go)
        {
            List<T> handlers = new List<T>();
            foreach (Component c in go.components.ToArray())
            {
                if (c is T && (!(c is Behaviour) || ((Behaviour)c).isActiveAndEnabled))
                {
                    handlers.Add((T)(object)c);
                }
            }
            return handlers;
        }

        private static GameObject Handler<T>(GameObject target)
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                if (Handlers<T>(t.gameObject).Count > 0)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        private static GameObject ClickHandler(GameObject target)
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                if (Handlers<IPointerClickHandler>(t.gameObject).Count > 0 || Handlers<Button>(t.gameObject).Count > 0)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        private static GameObject Send<T>(GameObject go, PointerEventData data, Action<T> send)
        {
            if (go != null)
            {
                foreach (T handler in Handlers<T>(go))
                {
                    try
                    {
                        send(handler);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
            return go;
        }

        private static void Click(GameObject go, PointerEventData data)
        {
            Send<IPointerClickHandler>(go, data, delegate (IPointerClickHandler h) { h.OnPointerClick(data); });
            Send<Button>(go, data, delegate (Button button)
            {
                if (!((object)button is IPointerClickHandler) && button.interactable && Interactable(go))
                {
                    button.onClick.Invoke();
                }
            });
        }
    }
}
