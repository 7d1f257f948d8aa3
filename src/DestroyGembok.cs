/*
 * Destroys the object in gembok on request, and skips it if it is missing or already destroyed.
 */
using UnityEngine;

public class DestroyGembok : MonoBehaviour
{
    public GameObject gembok;
    public void DestroyIt()
    {
        if (gembok != null)
        {
            Destroy(gembok);
        }
    }
}
