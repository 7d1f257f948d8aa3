/*
 * Holds shared game state in static fields (the selections, the customer's ids, order and step
 * flags), read and written across scenes, plus a RandomItem helper.
 */
using UnityEngine;

public static class Reg {
    public static string cetakanSelected;
    public static string coklatSelected;
    public static string SprinklesSelected;
    
    
    public static bool Ondrag;
    public static bool firstPlay;
    public static int currentCustomer;
    
    
    public static int EyescurrentCustomer;
    public static string idBaju;
    public static string idLenganKanan = string.Empty;
    public static string idLengankiri= string.Empty;
    public static string idRambutBlkang= string.Empty;
    public static string idRambutDpn;
    public static string idFace;
    public static bool customerCome;
    public static bool chocoInFreezer;
    
    public static bool coklatSudahBeku;

    public static string ordercetakan;
    public static string orderCoklat;
    public static string StepMakeChocolate = string.Empty;
    public static int servingOrder;

    
    /// <summary>
    /// Integer Range excludes the upper bound, so any index from 0 to Length minus 1 can be picked;
    /// the array must not be empty.
    /// </summary>
    public static T RandomItem<T>(this T[] array)
    {
        return array[UnityEngine.Random.Range(0, array.Length)];
    }
}
