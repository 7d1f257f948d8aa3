/*
 * Keeps a RectTransform's layout per orientation in two TransformData assets, loaded from
 * Resources by GameObject name plus orientation. When the orientation changes or
 * reinitializeOrientation is set, the stored layout is applied and the matching UnityEvent fires.
 * On other frames, with saveChanges on, the current transform is written back into that
 * orientation's data, which captures layout edits made in the editor. MoreGamesManager drives it
 * through SetOrientation.
 */
using UnityEngine;
using UnityEngine.Events;

namespace ZenveTec {
    [ExecuteInEditMode]
    /// <summary>
    /// Handles UI layout positioning based on orientation
    /// </summary>
    public class OrientationManager : MonoBehaviour
    {
        /// <summary>
        /// The layout will be saved based on this orientation
        /// </summary>
        public CommonOrientation orientation;

        /// <summary>
        /// Apply this data when orientation is portrait
        /// </summary>
        public TransformData portraitData;

        /// <summary>
        /// Apply this data when orientation is landscape
        /// </summary>
        public TransformData landscapeData;

        /// <summary>
        /// Called when orientation is portrait
        /// </summary>
        public UnityEvent onPortrait;

        /// <summary>
        /// Called when orientation is landscape
        /// </summary>
        public UnityEvent onLandscape;

        /// <summary>
        /// Use this to force re-initialize transform data
        /// </summary>
        public bool reinitializeOrientation;

        /// <summary>
        /// Save changes of transform into data
        /// </summary>
        public bool saveChanges = true;

        CommonOrientation lastOrientation;

        TransformData CurrentData {
            get {
                // Calling Reset here lazily loads any missing data asset before it is read.
                Reset();
                return (orientation == CommonOrientation.Landscape) ? landscapeData : portraitData;
            }
        }

        void Reset(){
            if (portraitData == null) {
                portraitData = LoadData(CommonOrientation.Portrait);
            }

            if (landscapeData == null) {
                landscapeData = LoadData(CommonOrientation.Landscape);
            }
        }

        TransformData LoadData(CommonOrientation orientation) {
            // Example: a GameObject named Panel in portrait loads Data/PanelPortrait.
            string path = "Data/" + gameObject.name + orientation.ToString();
            var data = Resources.Load<TransformData>(path);
            if (data == null) {
                // Create returns a new instance with default values, which is used until an asset
                // exists at this path.
                data = TransformData.Create("PluginZ/Resources/" + path);
                Debug.LogWarning("Can't find data at " + path + ". CREATED A NEW ONE");
            }

            return data;
        }

        void Start() {
            ApplyData(orientation);
        }

        void Update() {
            // Applying takes precedence over saving in the same frame, so a new orientation's
            // layout is loaded before a save could overwrite it with the old layout.
            if (orientation != lastOrientation || reinitializeOrientation) {
                ApplyData(orientation);
                reinitializeOrientation = false;
            }
            else if (saveChanges) {
                CurrentData.SaveFrom(transform);
            }
        }

        void ApplyData(CommonOrientation orientation) {
            CurrentData.LoadTo(transform);
            lastOrientation = orientation;
            // The event chosen matches the orientation just applied, so listeners run after the
            // layout is in place.
            UnityEvent evt = (orientation == CommonOrientation.Landscape) ? onLandscape : onPortrait;
            evt.Invoke();
        }

        public void ToggleOrientation() {
            orientation = (orientation == CommonOrientation.Landscape) ? CommonOrientation.Portrait : CommonOrientation.Landscape;
            Debug.Log("Toggle orientation to " + orientation);
        }

        public void SetOrientation(CommonOrientation orientation) {
            this.orientation = orientation;
            // Calls Update directly so the layout applies in the same frame rather than on the
            // next one.
            Update();
        }
    }
}
