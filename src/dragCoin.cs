/*
 * Lets the player drag a coin. Grabbing it raises its sorting order and removes its shine.
 * Releasing it shrinks it to half size, moves it to posTarget and reports the payment and coin
 * type to the cashier scene. It then removes the collider and the smooth-translate component, so
 * the coin cannot be dragged again.
 */
using UnityEngine;
using Lean.Touch;

public class dragCoin : MonoBehaviour
{
    [SerializeField]
    private GameObject shine;
    [SerializeField]
    private Vector2 posTarget;
    [SerializeField]
    private string jenisCoin;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Drag()
    {

       


        gameObject.GetComponent<SpriteRenderer>().sortingOrder = 15;
        Destroy(shine);
    }
    public void Undrag()
    {

        LeanTween.scale(gameObject, new Vector2(.5f, .5f), .5f);
        LeanTween.moveLocal(gameObject, posTarget, .5f);

        GameObject sceneManager = GameObject.Find("SceneManager");

        sceneManager.GetComponent<SceneCashier>().SudahBayar();
        sceneManager.GetComponent<SceneCashier>().HargaTotal(jenisCoin);

        Destroy(gameObject.GetComponent<BoxCollider2D>());
        Destroy(gameObject.GetComponent<LeanTranslateSmooth>());
    }

}
