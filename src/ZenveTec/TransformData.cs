using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace ZenveTec {
    /// <summary>
    /// Helper class of OrientationManager
    /// </summary>
    public class TransformData : ScriptableObject
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
        public Vector2 anchorMin;
        public Vector2 anchorMax;
        public Vector2 pivot;
        public Vector3 localEulerAngles;
        
        /// <summary>
        /// Create TransformData instance
        /// </summary>
        public static TransformData Create(string name = "TransformData") {
            return CreateInstance<TransformData>();
        }
        
        public void SaveFrom(Transform transform) {
            RectTransform rectTransform = (RectTransform)transform;
            this.anchoredPosition = rectTransform.anchoredPosition;
            this.sizeDelta = rectTransform.sizeDelta;
            this.anchorMin = rectTransform.anchorMin;
            this.anchorMax = rectTransform.anchorMax;
            this.pivot = rectTransform.pivot;
            this.localEulerAngles = rectTransform.localEulerAngles;
        }

        public void LoadTo(Transform transform) {
            RectTransform rectTransform = (RectTransform)transform;
            rectTransform.anchorMin = this.anchorMin;
            rectTransform.anchorMax = this.anchorMax;
            rectTransform.pivot = this.pivot;
            rectTransform.localEulerAngles = this.localEulerAngles;
            rectTransform.sizeDelta = this.sizeDelta;
            rectTransform.anchoredPosition = this.anchoredPosition;
        }
    }
}
