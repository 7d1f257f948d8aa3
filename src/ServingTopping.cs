/*
 * On a mouse press over this object, a topping prefab named by ToppingName is spawned at the
 * cursor and parented under ParentTopping, and a sparkle effect is added at the same spot. Any
 * tanganTaps(Clone) object is then snapped to a fixed local position.
 */
using UnityEngine;

public class ServingTopping : MonoBehaviour
{
    [SerializeField]private string ToppingName;

    private void OnMouseDown()
    {
        ServeNewTopping();

        var menuTanganTaps = GameObject.Find("tanganTaps(Clone)");
        if(menuTanganTaps != null)
        {
            LeanTween.moveLocal(menuTanganTaps, new Vector2(3.61f,1.78f),0f);
        }
    }

    public void ServeNewTopping()
    {
        var mousePosition = Input.mousePosition;
        mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
        // Zeroing z keeps the topping on the 2D plane instead of at the camera's depth.
        mousePosition.z = 0;

        var topping = Instantiate(Resources.Load<GameObject>("Prefab/Buah/" + ToppingName));
        topping.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Topping buah/" + ToppingName);
        topping.name = ToppingName;
        LeanTween.moveLocal(topping, mousePosition, 0);

        // find a parent named ParentTopping
        var parent = GameObject.Find("ParentTopping");
        topping.SetParent(parent, false);

        var effect = Instantiate(Resources.Load<GameObject>("Prefab/Effect/CharaSparkle"));
        LeanTween.moveLocal(effect, mousePosition, 0);
    }
}
