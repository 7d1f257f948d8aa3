using UnityEngine;
using UnityEngine.EventSystems;

public class AnimationTrigger : MonoBehaviour,IPointerClickHandler
{
    [Tooltip("Animation state name to call when click event occurred")]public string onClick;
    Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        // Without an Animator, the error is logged once and later clicks are ignored.
        if(animator == null)
        {
            Debug.LogError("Animator component not found on "+gameObject.name);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if(animator != null)
        {
            // onClick must name a state in the Animator. Clicks arrive only through an EventSystem
            // and a raycaster.
            animator.Play(onClick);
        }
    }
}
