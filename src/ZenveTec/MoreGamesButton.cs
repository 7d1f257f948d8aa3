/*
 * Button hidden at start and, once the database finishes loading, shown or hidden according to
 * MoreGamesManager's enabled state. Clicking it logs an analytics event and opens the more-games
 * panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace ZenveTec {
    public class MoreGamesButton : MonoBehaviour, IPointerClickHandler
    {
        void Start() {
            gameObject.SetActive(false);
            DatabaseManager.CallOnComplete(Init);
        }

        void Init() {
            JalmevanAPI.MoreGames.SyncActiveState(gameObject);
        }

        void Update() { }

        public void OnPointerClick(PointerEventData eventData) {
            JalmevanAPI.LogEvent("click_more_games_button");
            JalmevanAPI.ShowMoreGames();
        }
    }
}
