using UnityEngine;

// Several files say "using Stores;", so the namespace must exist; the extensions themselves live
// in the global namespace because other callers use them with no using.
namespace Stores
{
}

/// <summary>
/// GameObject shortcuts for the transform hierarchy.
/// </summary>
public static class StoresExtensions
{
    public static void SetParent(this GameObject go, GameObject parent, bool worldPositionStays)
    {
        go.transform.SetParent(parent == null ? null : parent.transform, worldPositionStays);
    }

    public static void SetParent(this GameObject go, Transform parent, bool worldPositionStays)
    {
        go.transform.SetParent(parent, worldPositionStays);
    }

    public static GameObject GetChild(this GameObject go, int index)
    {
        return go.transform.GetChild(index).gameObject;
    }
}
