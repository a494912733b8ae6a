/*
 * Makes rows by cloning a template under a content transform and keeps every clone in a list, so
 * all of them can be destroyed at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElleLia.Core.UI.Logic
{
    /// <summary>
    /// Rows made at runtime from a template, under a content transform.
    /// </summary>
    [Serializable]
    public class RuntimeElementsProvider
    {
        [SerializeField]
        private RectTransform _content;

        [SerializeField]
        private RectTransform _template;

        public List<RectTransform> RuntimeElements { get; } = new List<RectTransform>();

        public RectTransform AddRuntimeElement()
        {
            var l_element = UnityEngine.Object.Instantiate(_template, _content);
            // The clone is switched on, so the template itself can stay inactive in the scene.
            l_element.gameObject.SetActive(true);
            RuntimeElements.Add(l_element);
            return l_element;
        }

        public void DestroyAllRuntimeElements()
        {
            foreach (var l_element in RuntimeElements) UnityEngine.Object.Destroy(l_element.gameObject);
            // The list is cleared at once, even though Unity destroys the objects only at the end
            // of the frame.
            RuntimeElements.Clear();
        }
    }
}
