using UnityEngine;

/// <summary>
/// Base of every scene controller. Buttons and items of a scene report their taps here.
/// </summary>
public class Scene : MonoBehaviour
{
    public virtual void HandleClick(string id, string value)
    {
    }
}
