/*
 * Reads unlock state from ItemManager when the scene starts. Specific gembok entries are destroyed
 * for particular unlocked items. Then each unlocked Shapes index gets its cetakan tinted white and
 * its Button enabled, and its animGembok plays "Open".
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckUnlock : MonoBehaviour
{
    public GameObject[] cetakan;
    public GameObject[] gembok;
    public GameObject[] animGembok;
    [SerializeField]private SceneResepsionis sceneResepsionis;

    void Start()
    {
      UnlockCetakan();
    }

    public void UnlockCetakan()
    {
        if(ItemManager.ItemUnlocked(ItemType.Shapes,3))
        {
          Destroy(gembok[2]);
        }

        if(ItemManager.ItemUnlocked(ItemType.Shapes,4))
        {
          Destroy(gembok[3]);
        }

        if(ItemManager.ItemUnlocked(ItemType.Chocolates,2))
        {
          Destroy(gembok[4]);
        }

        // cetakan, animGembok and the Shapes index share one index i, so animGembok needs at least
        // as many entries as cetakan.
        for(int i=0; i<cetakan.Length; i++)
        {
            if(ItemManager.ItemUnlocked(ItemType.Shapes, i))
            {
                LeanTween.color(cetakan[i].GetComponent<RectTransform>(), Color.white, 0f);
                cetakan[i].GetComponent<Button>().enabled=true;
                animGembok[i].GetComponent<Animator>().Play("Open");
            }
        }
    }
}
