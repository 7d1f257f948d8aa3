/*
 * Draws the chocolate picked in earlier steps with its sprinkles on top, and removes the first
 * topping child once the topping parent holds ten.
 */
using System.Collections.Generic;
using UnityEngine;
using Stores;

public class Coklat : MonoBehaviour
{

    [SerializeField]
    private SpriteRenderer coklat;
    [SerializeField]
    private SpriteRenderer imageSprikle;
    [SerializeField]
    private GameObject parentTopping;
    List<GameObject> testBuah = new List<GameObject>();
    private void Start()
    {
        // Each path is folder, chocolate or sprinkle id, then mould id, so every mould has its own
        // picture for each choice.
        coklat.sprite = Resources.Load<Sprite>("kumpulan coklat/" + Reg.coklatSelected + "/" + Reg.cetakanSelected);
        imageSprikle.sprite = Resources.Load<Sprite>("Sprinkles/" + Reg.SprinklesSelected + "/" + Reg.cetakanSelected);
    }

    private void Update() {
        if(parentTopping.transform.childCount == 10)
        Destroy(parentTopping.GetChild(0));
    }
}
