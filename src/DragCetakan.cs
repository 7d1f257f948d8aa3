/*
 * Handles the release of a dragged piece: it records its sorting order at start, and on release it
 * turns off its collider so it cannot be picked again. Releasing a piece named coklat with
 * backOnDrop set also sets Reg.StepMakeChocolate to "Choco Ready" and destroys the collider.
 */
using UnityEngine;

public class DragCetakan : MonoBehaviour
{
    public Vector3 originalPos;
    public Vector3 targetPos;
    private int originlayer;
    private bool Dragged = false;
    private GameObject tempGo;
    public bool backOnDrop ;
    public GameObject cetakanUp;
    public GameObject cetakanDown;

    /// <summary>
    /// Compared with "coklat" and "tutup" on release; the default text matches neither, so such a
    /// piece only has its collider disabled.
    /// </summary>
    public string nameGameObject = "untuk stlh di drop ada pengecekan";
    // Start is called before the first frame update
    void Start()
    {
        originlayer = gameObject.GetComponent<SpriteRenderer>().sortingOrder;
        
        
    }

    public void Drag(){
        Dragged = true;
    }
    public void Unclicked(){
        
        if(backOnDrop){
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
                Dragged = false;
            if(nameGameObject == "coklat")
            {

                
                Reg.StepMakeChocolate = "Choco Ready";
                Destroy(gameObject.GetComponent<BoxCollider2D>());
            }

            
        }
        else{
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
                Dragged = false;
            if(nameGameObject == "tutup")
            {
                
                Destroy(gameObject.GetComponent<BoxCollider2D>());
            }
        }
    }
}
