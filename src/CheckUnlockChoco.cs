/*
 * Applies chocolate unlock state once at Start. Fixed gembokChoco entries are destroyed when
 * particular items are unlocked. Then each unlocked Chocolates index enables its choco
 * BoxCollider2D and plays "Open" on the matching animGembok.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckUnlockChoco : MonoBehaviour
{
     [SerializeField]private GameObject[] choco;
     [SerializeField]private GameObject[] gembokChoco;
     public GameObject[] animGembok;

    void Start()
    {
      UnlockChoco();
    }

    public void UnlockChoco()
    {
        if(ItemManager.ItemUnlocked(ItemType.Chocolates,3))
        {
          Destroy(gembokChoco[2]);
        }

        if(ItemManager.ItemUnlocked(ItemType.Chocolates,4))
        {
          Destroy(gembokChoco[3]);
        }

        if(ItemManager.ItemUnlocked(2,2))
        {
          Destroy(gembokChoco[4]);
        }

        // choco and animGembok share an index. For example, if index 1 is unlocked, choco[1] gets
        // its collider enabled and animGembok[1] opens.
        for(int i=0; i<choco.Length; i++)
        {
            if(ItemManager.ItemUnlocked(ItemType.Chocolates, i))
            {
                choco[i].GetComponent<BoxCollider2D>().enabled=true;
                animGembok[i].GetComponent<Animator>().Play("Open");
            }
        }
    }
}
