using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RallaLia.DiceBreaker.Screens
{
    // The elements of a screen's lists: copies of a prefab, each with a label and a button.
    public static class ScreenElements
    {
        /// <summary>
        /// The prefab needs a Text on itself or on a child, or this throws. Without a Button on its
        /// root, it returns null.
        /// </summary>
        public static Button Create(GameObject prefab, Transform parent, string name, string label)
        {
            GameObject element = Object.Instantiate(prefab);
            element.name = name;
            element.transform.SetParent(parent, false);
            element.GetComponentInChildren<Text>().text = label;
            return element.GetComponent<Button>();
        }

        /// <summary>
        /// Destroy only takes effect after the current Update loop. The list is emptied at once so
        /// that it holds only new elements.
        /// </summary>
        public static void Clear(List<GameObject> elements)
        {
            for (int i = 0; i < elements.Count; i++)
            {
                Object.Destroy(elements[i]);
            }
            elements.Clear();
        }
    }
}
