// Stand-in for Unity's event system: a press goes to the topmost raycast-target Graphic under the
// finger and to the first handler on it or its parents; a release over the pressed object clicks its
// Button or toggles its Toggle; moving the finger sends enter and exit.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    internal static class EventSystem
    {
        // How far a finger may slide inside a ScrollRect and still click.
        private const float DragThreshold = 10;

        private static GameObject pressed;
        private static Vector2 pressPosition;
        private static List<GameObject> hovered = new List<GameObject>();

        internal static Graphic Raycast(Vector2 point)
        {
            Graphic top = null;
            foreach (Transform root in Engine.roots.ToArray())
            {
                Raycast(root, point, ref top);
            }
            return top;
        }

        private static void Raycast(Transform t, Vector2 point, ref Graphic top)
        {
            if (!t.gameObject.activeSelf || t.gameObject.destroyed)
            {
                return;
            }
            Graphic graphic = t.GetComponent<Graphic>();
            if (graphic != null && graphic.enabled && graphic.raycastTarget && ((RectTransform)t).Contains(point))
            {
                // Later objects in tree order win; canvas sorting, masks and CanvasGroup settings,
                // which Unity's raycaster heeds, are not consulted.
                top = graphic;
            }
            foreach (Transform child in t.children.ToArray())
            {
                Raycast(child, point, ref top);
            }
        }

        internal static void Press(Vector2 point)
        {
            pressPosition = point;
            Graphic hit = Raycast(point);
            pressed = hit?.gameObject;
            Hover(hit, point);
            Send<IPointerDownHandler>(pressed, h => h.OnPointerDown(new PointerEventData { position = point }));
        }

        internal static void Move(Vector2 point)
        {
            Hover(Raycast(point), point);
        }

        internal static void Release(Vector2 point)
        {
            GameObject released = pressed;
            pressed = null;
            Send<IPointerUpHandler>(released, h => h.OnPointerUp(new PointerEventData { position = point }));
            Behaviour clickable = Clickable(released);
            Graphic over = Raycast(point);
            // Distance is |dx|+|dy| between press and release only, where Unity compares
            // straight-line distance while the finger moves.
            bool slid = Math.Abs(point.x - pressPosition.x) + Math.Abs(point.y - pressPosition.y) > DragThreshold
                && released.GetComponentInParent<ScrollRect>() != null;
            if (clickable != null && clickable.enabled && over != null && Clickable(over.gameObject) == clickable && !slid)
            {
                Engine.Safe(() =>
                {
                    if (clickable is Button button)
                    {
                        button.onClick.Invoke();
                    }
                    else
                    {
                        ((Toggle)clickable).Click();
                    }
                });
            }
            Hover(null, point);
        }

        /// <summary>
        /// The first object from this one up that has handlers of that kind; each of them hears it.
        /// </summary>
        private static void Send<T>(GameObject target, Action<T> action)
        {
            for (Transform t = target?.transform; t != null; t = t.parent)
            {
                List<T> handlers = new List<T>();
                foreach (Component component in t.gameObject.components)
                {
                    if (component is T handler && (!(component is Behaviour behaviour) || behaviour.enabled))
                    {
                        handlers.Add(handler);
                    }
                }
                if (handlers.Count > 0)
                {
                    handlers.ForEach(h => Engine.Safe(() => action(h)));
                    return;
                }
            }
        }

        private static Behaviour Clickable(GameObject target)
        {
            for (Transform t = target?.transform; t != null; t = t.parent)
            {
                // Only a Button or Toggle can be clicked; Unity sends the click to any
                // IPointerClickHandler.
                Behaviour clickable = (Behaviour)t.GetComponent<Button>() ?? t.GetComponent<Toggle>();
                if (clickable != null)
                {
                    return clickable;
                }
            }
            return null;
        }

        /// <summary>
        /// Objects the finger leaves hear exit; objects it comes over hear enter.
        /// </summary>
        private static void Hover(Graphic hit, Vector2 point)
        {
            List<GameObject> now = new List<GameObject>();
            for (Transform t = hit?.transform; t != null; t = t.parent)
            {
                now.Add(t.gameObject);
            }
            PointerEventData data = new PointerEventData { position = point };
            foreach (GameObject left in hovered.FindAll(o => !now.Contains(o)))
            {
                left.components.FindAll(c => c is IPointerExitHandler).ForEach(c => Engine.Safe(() => ((IPointerExitHandler)c).OnPointerExit(data)));
            }
            foreach (GameObject entered in now.FindAll(o => !hovered.Contains(o)))
            {
                entered.components.FindAll(c => c is IPointerEnterHandler).ForEach(c => Engine.Safe(() => ((IPointerEnterHandler)c).OnPointerEnter(data)));
            }
            hovered = now;
        }
    }
}
