using UnityEngine;
using UnityEngine.Events;

public class AnimationEvent : MonoBehaviour
{
    public UnityEvent onStart;
    public UnityEvent onComplete;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Called by name from animation clip events, so renaming these methods breaks those events.
    /// </summary>
    void OnStartAnimation()
    {
        onStart.Invoke();
    }

    void OnCompleteAnimation()
    {
        onComplete.Invoke();
    }
}
