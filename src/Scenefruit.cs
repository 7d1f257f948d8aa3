/*
 * Spawns the chocolate prefab for the chosen shape and shows the next button the first time
 * CheckDropInChocolate runs. Moving on keeps the chocolate alive into SceneCashier.
 */
using UnityEngine;

public class Scenefruit: Scene
{
    public string idFruit;
    private Vector2 positionFruit;
    private GameObject coklat;
    public GameObject btn_next;
    public GameObject tangan;
    private bool gantiScene;
    private bool finished;
    // Start is called before the first frame update
    void Start()
    {
        coklat = Instantiate(Resources.Load<GameObject>("Prefab/Coklat/" + Reg.cetakanSelected));
        // Naming it after the shape lets SceneCashier find it with
        // GameObject.Find(Reg.cetakanSelected).
        coklat.name = Reg.cetakanSelected;
        if (Reg.firstPlay == false)
        {
            tangan.SetActive(true);
            tangan.GetComponent<Tangan>().MoveToTarget();
        }
    }

    public void Btn_nextScene()
    {
        if (gantiScene == false)
        {
            SceneSwitchR.To("SceneCashier", false);
            // DontDestroyOnLoad keeps the chocolate through the scene switch.
            DontDestroyOnLoad(coklat);
            btn_next.GetComponent<ImageSwitcher>().ActiveImage = 1;
        gantiScene = true;
        }

    }

    public void CheckDropInChocolate()
    {
        if(finished == false)
        {
            btn_next.SetActive(true);
            finished = true;
        }
    }
}
