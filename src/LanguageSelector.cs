/*
 * Drives the language picker UI. The main button shows one child per language, and each popup
 * entry has a marker child for the selected state. Selecting a language updates LanguageManager,
 * refreshes the popup markers, then closes the popup with a shrink tween; only when that tween
 * completes is the panel hidden and the main button refreshed.
 */
using UnityEngine;

public class LanguageSelector : MonoBehaviour {

    [SerializeField] GameObject languageButton;
    [SerializeField] GameObject popUpPanel;
    [SerializeField] GameObject popUp;

    void Start () {
        UpdateLanguageButton();
	}
	
    public void OpenPopup() {
        popUpPanel.SetActive(true);
        UpdateLanguageButtonInPopup();
        RezTween.ScaleFromTo(popUp, 0.4f, 0, 1f, "ease:backOut");
        LanguageManager.OnLanguageButtonClicked();
    }

    public void ClosePopup() {
        // The panel stays active until the tween's completion callback, so the shrink animation is
        // visible before it disappears.
        RezTween.ScaleFromTo(popUp, 0.4f, 1f, 0, "ease:backIn")
            .OnComplete = () => {
            popUpPanel.SetActive(false);
            UpdateLanguageButton();
        };
    }

    //Setting and update primary language button
    void UpdateLanguageButton() {

        for (int i = 0; i < languageButton.transform.childCount; i++) {
            languageButton.transform.GetChild(i).gameObject.SetActive(false);
        }
        // The enum's integer value is used directly as a child index, so child order must follow
        // the Language enum order.
        languageButton.transform.GetChild((int)LanguageManager.currentLanguange).gameObject.SetActive(true);
    }

    //Update active state flag in popup panel
    void UpdateLanguageButtonInPopup() {
        // Starts at 1 because popup child 0 is not a language entry; this is why the selected
        // entry below is found at value + 1.
        for (int i = 1; i < popUp.transform.childCount; i++) {
            popUp.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
        }
        popUp.transform.GetChild((int)LanguageManager.currentLanguange + 1).GetChild(0).gameObject.SetActive(true);
    }

    //On Button Pressed
    public void SelectLanguage(int selectedLanguage){
        // The int comes from the button's event setup and is cast straight to Language; a value
        // with no matching child makes the later GetChild calls fail.
        LanguageManager.OnLanguageChanged((Language)selectedLanguage);
        LanguageManager.OnLanguageSelected();
        UpdateLanguageButtonInPopup();
        ClosePopup();
    }
}
