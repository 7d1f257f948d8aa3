/*
 * Hides its GameObject at start and, once DatabaseManager completes, lets
 * MoreGames.SyncActiveState decide whether it should be active.
 */
using UnityEngine;
using static JalmevanAPI;

namespace ZenveTec
{
    public class AutoSyncMoreGames : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            gameObject.SetActive(false);
            DatabaseManager.CallOnComplete(() =>
            {
                MoreGames.SyncActiveState(gameObject);
            });
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
