using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a button's sprites and shows one of them on the button's Image
/// (0 normal, 1 pressed).
/// </summary>
public class ImageSwitcher : MonoBehaviour
{
    public Sprite[] images;

    int activeImage;

    public int ActiveImage
    {
        get
        {
            return activeImage;
        }
        set
        {
            activeImage = value;
            Image image = GetComponent<Image>();
            if (image != null && images != null && value >= 0 && value < images.Length)
            {
                image.sprite = images[value];
            }
        }
    }
}
