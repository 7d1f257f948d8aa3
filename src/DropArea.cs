/*
 * Tracks which draggable object sits inside a UI trigger area and reports entries and exits
 * through the OnEnter and OnLeave callbacks.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(BoxCollider2D))]

public class DropArea : MonoBehaviour
{
    public GameObject CurrentGameObject
    {
        get
        {
            return currentGameObject;
        }
    }
    
    /// <summary>
    /// Runs when the component is added or reset in the editor and sizes the trigger collider to
    /// the RectTransform rect. It needs a RectTransform, because the cast otherwise yields null.
    /// </summary>
    private void Reset()
    {
        GetComponent<Rigidbody2D>().isKinematic = true;
        BoxCollider2D collider = GetComponent<BoxCollider2D>();
        Rect rect = (transform as RectTransform).rect;
        collider.isTrigger = true;
        collider.size = new Vector2(rect.width, rect.height);
    }

    // Start is called before the first frame update
    void Start()
    {
        currentGameObject = null;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(OnEnter != null)
        {
            OnEnter(collision.gameObject);
        }
        // The newest entrant replaces the tracked object, even while an earlier one is still
        // inside.
        currentGameObject = collision.gameObject;
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        // The tracked object is cleared only when it is the one leaving, so exits by other
        // colliders keep it.
        if(collision.gameObject == currentGameObject)
        {
            currentGameObject = null;
        }

        if(OnLeave != null)
        {
            OnLeave(collision.gameObject);
        }
    }

    public System.Action<GameObject> OnEnter;
    public System.Action<GameObject> OnLeave;

    [SerializeField]
    [Tooltip("A draggable UI which currently in drop area")]
    GameObject currentGameObject;
}
