using System;
using ElleLia.Core.UI.Logic;
using UnityEngine;

namespace ElleLia.Core.UI.Data
{
    /// <summary>
    /// A part of a panel: its transform, the named objects under it and its runtime rows.
    /// </summary>
    [Serializable]
    public class UiElement : RuntimeElementsProvider
    {
        [SerializeField]
        private Transform _transform;

        public Transform Transform => _transform;

        /// <summary>
        /// The component of the object with that name under the element, inactive ones included.
        /// </summary>
        public T GetReference<T>(string p_name)
        {
            return FindReference<T>(_transform, p_name);
        }

        private static T FindReference<T>(Transform p_transform, string p_name)
        {
            for (int i = 0; i < p_transform.childCount; i++)
            {
                var l_child = p_transform.GetChild(i);
                if (l_child.gameObject.name == p_name) return l_child.GetComponent<T>();
                var l_found = FindReference<T>(l_child, p_name);
                if (l_found != null) return l_found;
            }

            return default;
        }
    }

    /// <summary>
    /// Sits on a panel's object: the scheme that creates its controller and its elements.
    /// </summary>
    public class PanelReferences : MonoBehaviour
    {
        [SerializeField]
        private PanelControllerSchemeSO _scheme;

        [SerializeField]
        private UiElement[] _panelElements;

        public PanelControllerSchemeSO Scheme => _scheme;
        public UiElement[] PanelElements => _panelElements;
    }
}
