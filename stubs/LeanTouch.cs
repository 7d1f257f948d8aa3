// Stand-in for Lean Touch (a touch-input library): plain components the scripts find, enable and destroy.
using UnityEngine;

namespace Lean.Touch
{
    /// <summary>Marks an object the player may drag; the host moves it.</summary>
    public class LeanTranslateSmooth : MonoBehaviour
    {
    }

    /// <summary>Marks an object the player may select.</summary>
    public class LeanSelectable : MonoBehaviour
    {
    }
}
