/*
 * Makes a newly spawned topping follow the pointer until the mouse button is released, then either
 * drops it off screen or sticks it onto the chocolate. Collision callbacks track whether it
 * touches an object tagged Coklat, and that flag picks the outcome on release. A topping that
 * lands plays a customer reaction and a splat sound, removes its own drag script and physics body,
 * and asks the scene manager to check the drop.
 */
using UnityEngine;
using Stores;

public class DragTopping : MonoBehaviour
{
    /// <summary>
    /// Starts true, so the topping tracks the pointer from its first frame without a separate grab
    /// call.
    /// </summary>
    private bool Dragged = true;
    private bool dropTopping = true;

    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonUp(0))
        {
            Dragged = false;

            if (dropTopping)
            {
                LeanTween.moveLocalY(gameObject, -10f, .5f).setOnComplete(DestroyTopping);
            }
            else
            {
                // Nambah kode ekpresi

                GameObject animChara = GameObject.Find("Anim pengunjung");
                // Integer Random.Range excludes the upper bound, so this gives 1 or 2, an even
                // chance of a surprised or a happy face.
                switch (UnityEngine.Random.Range(1, 3))
                {
                    case 1:
                        animChara.GetComponent<Animator>().Play("terkejut");
                        break;

                    case 2:
                        animChara.GetComponent<Animator>().Play("seneng");
                        break;
                    default:
                        break;
                }

                Resound.PlaySFX("SplatToping", false);
                Destroy(gameObject.GetComponent<DragTopping>());
                Destroy(gameObject.GetComponent<Rigidbody2D>());
                GameObject tangan = GameObject.Find("tangandrag");
                if(tangan != null){
                    Destroy(tangan);
                }
                GameObject sceneManager = GameObject.Find("SceneManager");
                sceneManager.GetComponent<Scenefruit>().CheckDropInChocolate();
            }
            Destroy(gameObject.GetComponent<BoxCollider2D>());
        }
        // Any new press hides the drag hint hand while it exists.
        if (Input.GetMouseButtonDown(0)){
            GameObject tangan = GameObject.Find("tangandrag");
            if(tangan != null){
                tangan.SetActive(false);
            }
        }
        if (Dragged)
        {
            Vector3 mousePos = Input.mousePosition;
            mousePos = Camera.main.ScreenToWorldPoint(mousePos);
            mousePos.z = 0;
            transform.position = mousePos;


        }

    }
    private void DestroyTopping()
    {
        Destroy(gameObject);
    }

    public void OnCollisionEnter2D(Collision2D coll){
       
        if(coll.gameObject.tag == "Coklat"){
             dropTopping = false;
        }
    }

    public void OnCollisionExit2D(Collision2D coll){
       
        if(coll.gameObject.tag == "Coklat"){
             dropTopping = true;
        }
    }
}
