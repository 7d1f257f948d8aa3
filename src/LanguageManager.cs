/*
 * Holds the selected language as static state, with English as the default. OnLanguageChanged
 * replaces it and logs its name, and LanguageSelector reads it to choose which button child to
 * show.
 */
using UnityEngine;

public class LanguageManager {

    //Deklarasi dan default language
    public static Language currentLanguange = Language.English;
	
	//Jika language bubble di button di klik
	public static void OnLanguageChanged(Language selectedLanguage)
    {
        currentLanguange = selectedLanguage;
        if (currentLanguange == Language.English) { Debug.Log("English"); }
        if (currentLanguange == Language.BahasaIndonesia) { Debug.Log("Bahasa Indonesia"); }
    }

    public static void OnLanguageButtonClicked() {
    }

    public static void OnLanguageSelected() {
    }
}
