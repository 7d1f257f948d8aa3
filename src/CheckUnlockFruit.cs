/*
 * Applies fruit unlock state at Start by querying ItemManager with the numeric first argument 2
 * instead of an ItemType value. It destroys fixed gembok entries, then enables the collider and
 * plays "Open" for each unlocked index.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckUnlockFruit : MonoBehaviour
{
     [SerializeField]private GameObject[] buah;
     [SerializeField]private GameObject[] gembok;
     public GameObject[] animGembok;

     void Start()
     {
       UnlockBuah();
     }

     public void UnlockBuah()
     {
         if(ItemManager.ItemUnlocked(2,3))
         {
           Destroy(gembok[2]);
         }

         if(ItemManager.ItemUnlocked(2,4))
         {
           Destroy(gembok[3]);
         }

         if(ItemManager.ItemUnlocked(2,5))
         {
           Destroy(gembok[4]);
         }

         // This single check removes two lock objects, gembok[5] and gembok[6].
         if(ItemManager.ItemUnlocked(2,6))
         {
           Destroy(gembok[5]);
           Destroy(gembok[6]);
         }

         for(int i=0; i<buah.Length; i++)
         {
             if(ItemManager.ItemUnlocked(2, i))
             {
                 buah[i].GetComponent<BoxCollider2D>().enabled=true;
                 animGembok[i].GetComponent<Animator>().Play("Open");
             }
         }
     }
}
