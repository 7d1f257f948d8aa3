/*
 * Drives the main menu. Start plays the menu music, loads items, loads and then resets the save,
 * and zeroes servingOrder. Each button handler sets a flag first so that repeated taps are
 * ignored. ResetImageBtn clears the more-games and credit flags after 0.5 s, while the start flag
 * is never cleared because that handler leaves the scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SceneHome: Scene
{
    [SerializeField]
    private GameObject btn_start;
    [SerializeField]
    private GameObject btn_credit;
    [SerializeField]
    private GameObject btn_moreGame;
    [SerializeField]
    private GameObject panel;

    [SerializeField]
    private GameObject credit;
    /// <summary>
    /// Per-button tap guards. closecredit is cleared by the closing tween's callback rather than by
    /// ResetImageBtn.
    /// </summary>
    bool toStart;
    bool toMoregame;
    bool toCredit;
    bool closecredit;

    private void Start()
    {
        Resound.PlayMusic("MainMenu");
        Reg.customerCome = false;
        ItemManager.LoadItems();
        Savegame.Load();
        Savegame.Reset();
        // Zeroing servingOrder makes the first order after the menu start the cashier's
        // alternation from 0.
        Reg.servingOrder = 0;
    }

    /// <summary>
    /// Memulai untuk ke resepsionis
    /// </summary>
    public void GotoStart()
    {
        if(toStart == false)
        {
            SceneSwitchR.To("Resepsionis", false);
            btn_start.GetComponent<ImageSwitcher>().ActiveImage = 1;
            Resound.PlaySFX("click", false);
            toStart = true;
        }
    }

    /// <summary>
    /// Fungsi untuk menunjukkan moreGame
    /// </summary>
    public void OpenMoreGame()
    {
        if(toMoregame == false)
        {
            print("open moreGame");
            toMoregame = true;
            JalmevanAPI.ShowMoreGames();
            btn_moreGame.GetComponent<ImageSwitcher>().ActiveImage = 1;
            StartCoroutine(ResetImageBtn(0.5f, "moreGame"));
            Resound.PlaySFX("click", false);
        }
    }

    /// <summary>
    /// Fungsi untuk menunjukkan UI Kredit
    /// </summary>
    public void OpenCredit()
    {
        if(toCredit == false)
        {
            print("open credit");
            btn_credit.GetComponent<ImageSwitcher>().ActiveImage = 1;
            StartCoroutine(ResetImageBtn(0.5f, "credit"));
            panel.SetActive(true);
            toCredit = true;
            // The credit panel scales to 0.8 with an ease-in-back curve, and CloseCredit tweens it
            // back to 0.
            LeanTween.scale(credit.GetComponent<RectTransform>(), new Vector2(0.8f,0.8f), 0.5f).setEaseInBack();
            Resound.PlaySFX("click", false);
        }
    }

    /// <summary>
    /// Fungsi tutup panel credit
    /// </summary>
    public void CloseCredit()
    {
        if(closecredit == false)
        {
            panel.SetActive(false);
            closecredit = true;
            Resound.PlaySFX("click", false);
            LeanTween.scale(credit.GetComponent<RectTransform>(), new Vector2(0,0), 0.5f).setEaseInBack()
            .setOnComplete(()=>
            {
                closecredit = false;
            });
        }
    }

    /// <summary>
    /// code selects which button to restore, either "moreGame" or "credit"; any other string does
    /// nothing.
    /// </summary>
    private IEnumerator ResetImageBtn(float delay, string code)
    {
        yield return new WaitForSeconds(delay);
        if (code == "moreGame")
        {
           btn_moreGame.GetComponent<ImageSwitcher>().ActiveImage = 0;
           toMoregame = false; 
        }
        if (code == "credit")
        {
            btn_credit.GetComponent<ImageSwitcher>().ActiveImage = 0;
            toCredit = false;
        }
        
    }
}
