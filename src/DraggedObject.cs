/*
 * Drives a drag-and-drop piece: while dragged it renders at Draglayer and sets the shared
 * Reg.Ondrag flag, and on release it tweens back to originalPos or on to targetPos. When that
 * tween ends, ReturnLayer restores the sorting order and clears the flag, and for pieces named
 * choco or coklatdiplate it spawns a star effect at a fixed spot.
 */
using UnityEngine;

public class DraggedObject : MonoBehaviour
{
   public Vector3 originalPos;
   public Vector3 targetPos;
   private int originlayer;
   public int Draglayer;
   private bool Dragged = false;
   private GameObject tempGo;
   public bool backOnDrop ;
   

    public string nameGameObject = "untuk stlh di drop ada pengecekan";
    // Start is called before the first frame update
    void Start()
    {
        originlayer = gameObject.GetComponent<SpriteRenderer>().sortingOrder;
    }

    public void Drag(){
        Dragged = true;
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = Draglayer;
        Reg.Ondrag = true;
    }
    public void Unclicked(){
        if(backOnDrop){
            // The collider is off during the 0.2 second tween so the piece cannot be grabbed
            // mid-flight; ReturnLayer turns it back on.
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
                LeanTween.moveLocal(gameObject, originalPos, .2f).setOnComplete(ReturnLayer);
                Dragged = false;
        }
        else{
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
                LeanTween.moveLocal(gameObject, targetPos, .2f).setOnComplete(ReturnLayer);
                Dragged = false;
        }
    }
    private void ReturnLayer(){
        // A piece whose collider was destroyed earlier skips the effects, but still gets its layer
        // and the drag flag reset.
        if(gameObject.GetComponent<BoxCollider2D>() != null){
        gameObject.GetComponent<BoxCollider2D>().enabled = true;


        if(nameGameObject == "choco")
        {
            //ketika choco di atas Plate
            
            GameObject bintang = Instantiate(Resources.Load<GameObject>("Prefab/Effect/Exe"));
               LeanTween.moveLocal(bintang, new Vector2(-3.83f, 2.18f), 0f);
               gameObject.GetComponent<BoxCollider2D>().enabled = false;

            
        }
        if(nameGameObject == "coklatdiplate")
        {
            Destroy(gameObject.GetComponent<BoxCollider2D>());

            GameObject bintang = Instantiate(Resources.Load<GameObject>("Prefab/Effect/starsButton"));
               LeanTween.moveLocal(bintang, new Vector2(3.5f, -2.35f), 0f);
        }
        
        }

        Reg.Ondrag = false;
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = originlayer;
    }

    

   
  
    
 
   
}
