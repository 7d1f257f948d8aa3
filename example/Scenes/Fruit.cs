// The Scenefruit scene: the chocolate of the chosen mould, seven fruits on a shelf (locked ones
// under a lock that opens when unlocked), the hint hand, the customer; the chocolate, fruit and
// sparkle prefabs.
using UnityEngine;

public static partial class Host
{
    /// <summary>
    /// The order sets the shelf slots and the prefab names; index 0 is where the hint hand starts.
    /// </summary>
    static readonly string[] fruits = { "stroberi", "ceri", "jeruk", "kiwi", "anggur", "pisang", "blueberi" };

    static partial void RegisterFruit()
    {
        Engine.RegisterScene("Scenefruit", BuildFruit);
        // A foreach variable is new on each pass, so each prefab lambda builds its own mould's
        // chocolate.
        foreach (var mould in moulds)
            Prefab("Prefab/Coklat/" + mould, () => Chocolate(mould));
        foreach (var fruit in fruits)
            Prefab("Prefab/Buah/" + fruit, () => Sprite(fruit, null, null, typeof(DragTopping), typeof(Rigidbody2D), typeof(BoxCollider2D)));
        Prefab("Prefab/Effect/CharaSparkle", () => Effect("CharaSparkle", 1f));
    }

    /// <summary>The chocolate: its flavour and sprinkle sprites and the ParentTopping that holds the fruit.</summary>
    static GameObject Chocolate(string mould)
    {
        // The root carries the tag "Coklat" and the collider; its child sprites get no sprite
        // path.
        var root = Obj(mould, null, typeof(PolygonCollider2D));
        root.tag = "Coklat";
        root.transform.localPosition = new Vector3(0, -1.5f, 0);
        Set(root.AddComponent<Coklat>(), ("coklat", Sprite("coklat", root, null).GetComponent<SpriteRenderer>()),
            ("imageSprikle", Sprite("sprinkle", root, null).GetComponent<SpriteRenderer>()), ("parentTopping", Obj("ParentTopping", root)));
        return root;
    }

    static void BuildFruit()
    {
        MainCamera();
        Customer("idle", new Vector3(5.5f, 0.5f, 0));
        var next = Button("btn_next", Ui("Canvas"));
        next.SetActive(false);
        int n = fruits.Length;
        // Three parallel arrays, all indexed by fruit.
        GameObject[] buah = new GameObject[n], gembok = new GameObject[n], anim = new GameObject[n];
        for (int i = 0; i < n; i++)
        {
            buah[i] = Sprite("buah " + fruits[i], null, "Topping buah/" + fruits[i], typeof(BoxCollider2D), typeof(ServingTopping));
            // x = -6 + 2i puts stroberi at -6 and blueberi at 6, all at y 3.
            buah[i].transform.localPosition = new Vector3(-6f + 2f * i, 3f, 0);
            // The shelf colliders start off.
            buah[i].GetComponent<BoxCollider2D>().enabled = false;
            Set(buah[i].GetComponent<ServingTopping>(), ("ToppingName", fruits[i]));
            gembok[i] = Sprite("gembok " + fruits[i], buah[i], "UI/gembok");
            anim[i] = Obj("anim gembok " + fruits[i], gembok[i], typeof(Animator), typeof(DestroyGembok));
            // Each lock's anim object is given that lock.
            anim[i].GetComponent<DestroyGembok>().gembok = gembok[i];
        }
        var tangan = Obj("tangan", null, typeof(Tangan));
        tangan.transform.localPosition = buah[0].transform.localPosition;
        Sprite("tangandrag", tangan, "UI/tangandrag");
        // PosTarget (0, -1.5) is the same point Chocolate places its root at.
        Set(tangan.GetComponent<Tangan>(), ("PosGameObject", buah[0].transform.localPosition), ("PosTarget", new Vector2(0, -1.5f)),
            ("ScaleGameObject", Vector2.one), ("lowScale", new Vector2(0.8f, 0.8f)));
        tangan.SetActive(false);
        var manager = Obj("SceneManager", null, typeof(CheckUnlockFruit));
        // The button's click goes to the Btn_nextScene of the Scenefruit that Set returns.
        OnClick(next, Set(manager.AddComponent<Scenefruit>(), ("btn_next", next), ("tangan", tangan)).Btn_nextScene);
        Set(manager.GetComponent<CheckUnlockFruit>(), ("buah", buah), ("gembok", gembok), ("animGembok", anim));
    }
}
