/*
 * Spawns a topping sticker on request. CheckCanMake sets canMake and calls InputSticker, which
 * loads the Topping prefab, places it, and gives it the sprite and the name from idName under
 * parentFruit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ParentTopping : MonoBehaviour
{
    public bool canMake;
    GameObject stickers;
    public GameObject parentFruit;
    public string idName;

    public void CheckCanMake(){
        canMake = true;
        InputSticker();

    }

    public void InputSticker(){
        // canMake is cleared first, so a repeated call without CheckCanMake spawns nothing.
        if(canMake){
            canMake = false;
            stickers = Instantiate(Resources.Load<GameObject>("Prefab/Topping"));
            LeanTween.move(stickers.GetComponent<RectTransform>(), new Vector2(-50, -143), 0f);
            stickers.SetParent(gameObject.transform, false);
            stickers.GetComponent<Image>().sprite = Resources.Load<Sprite>(idName);
            print("idname "+idName);
            stickers.transform.parent = parentFruit.transform;
            stickers.name = idName;
            StartCoroutine(SudahInputSticker(.5f));
            
        }
    }
    IEnumerator SudahInputSticker(float v){
       yield return new WaitForSeconds(v);
    }
}
