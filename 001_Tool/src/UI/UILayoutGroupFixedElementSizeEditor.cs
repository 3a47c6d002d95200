/*
 * Registers an inspector for UILayoutGroupFixedElementSize and its subclasses that draws only
 * Unity's default inspector.
 */
using UnityEngine;
using UnityEditor;

namespace Tool.UI
{   
    [CustomEditor(typeof(UILayoutGroupFixedElementSize), true)]
    public class UILayoutGroupFixedElementSizeEditor : Editor
    {   
        public override void OnInspectorGUI()
        {
            base.OnInspectorGUI();
        }
    }
}
