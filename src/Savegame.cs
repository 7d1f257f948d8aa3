/*
 * Saves and loads Reg.firstPlay through PlayerPrefsX under one key. Reset clears the customer and
 * order fields in Reg.
 */
using UnityEngine;

public class Savegame : MonoBehaviour
{
    string[] lasts;
    
    public static void Save()
    {
        PlayerPrefsX.SetBool("FIrstPlay", Reg.firstPlay);
    }

    public static void Load()
    {
        // Jika ada save game load from memori
        if(PlayerPrefs.HasKey("FIrstPlay")){
            // Without a saved key, firstPlay keeps its current value.
            Reg.firstPlay = PlayerPrefsX.GetBool("FIrstPlay");
        }
        
    }
    /// <summary>
    /// Leaves firstPlay, the selected mould and chocolate, and StepMakeChocolate as they are.
    /// </summary>
    public static void Reset(){
        Reg.currentCustomer = 0;
        Reg.EyescurrentCustomer = 0;


        Reg.idBaju= string.Empty;
        Reg.idLenganKanan = string.Empty;
        Reg.idLengankiri= string.Empty;
        Reg.idRambutBlkang= string.Empty;
        Reg.idRambutDpn= string.Empty;
        Reg.idFace=string.Empty;
        Reg.customerCome = false;
        Reg.chocoInFreezer = false;
        Reg.coklatSudahBeku = false;
    
     
        Reg.orderCoklat = string.Empty;
          Reg.ordercetakan = string.Empty;
        Reg.SprinklesSelected = string.Empty;


    }
}
