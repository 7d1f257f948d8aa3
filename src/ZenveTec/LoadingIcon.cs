/*
 * Rotates its transform one degree per frame around Z and destroys itself once the watched image
 * has a texture.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZenveTec {
    public class LoadingIcon : MonoBehaviour
    {
        public RawImage imageToCheck;

        void Start() {}

        void Update() {
            transform.localEulerAngles -= Vector3.forward;
            if (imageToCheck != null && imageToCheck.texture != null) {
                Destroy(gameObject);
            }
        }
    }
}
