// The SceneSparkle scene: sprinkles on the chocolate (DressupChocolate), the pour whose animation
// end calls back, the plate glows, the glitter, the customer; the stars effect.
using UnityEngine;
using UnityEngine.Events;

public static partial class Host
{
    /// <summary>
    /// Maps the name SceneSparkle to BuildSparkle, and the stars 1 effect path to a factory that
    /// calls Effect with that name and 1f.
    /// </summary>
    static partial void RegisterSparkle()
    {
        Engine.RegisterScene("SceneSparkle", BuildSparkle);
        Prefab("Prefab/Effect/stars 1", () => Effect("stars 1", 1f));
    }

    /// <summary>
    /// One entry per plate: each gives a glow named glow piring 1 to 7 and a sprinkle button at the
    /// same spot.
    /// </summary>
    static readonly Vector2[] plates = { new Vector2(-6.6f, -1.9f), new Vector2(-4.13f, -3.43f), new Vector2(-2.11f, -1.6f),
        new Vector2(0f, -3.3f), new Vector2(2f, -1.6f), new Vector2(4.07f, -3.4f), new Vector2(5.9f, -1.6f) };

    static void BuildSparkle()
    {
        MainCamera();
        var customer = Customer("idle", new Vector3(5.5f, 0.5f, 0));
        var coklat = Sprite("coklat", null, null);
        coklat.transform.localPosition = new Vector3(0, 1f, 0);
        var sprinkle = Sprite("sprinkle", coklat, null);
        var glitter = Sprite("gliter coklat", coklat, "Effect/gliter");
        var tuang = Obj("sprinkles tuang", null, typeof(Animator), typeof(AnimationEvent));
        tuang.SetActive(false);
        var glows = new GameObject[plates.Length];
        for (int i = 0; i < plates.Length; i++)
        {
            glows[i] = Sprite("glow piring " + (i + 1), null, "UI/glow piring");
            glows[i].transform.localPosition = plates[i];
            glows[i].SetActive(false);
        }
        var next = Button("btn_next", Ui("Canvas"));
        next.SetActive(false);
        // glowPiring gets the glows in plate order.
        var dressup = Set(Obj("SceneManager").AddComponent<DressupChocolate>(), ("animChara", customer.GetComponent<Animator>()),
            ("sprinklesTuang", tuang), ("animSprinkles", tuang.GetComponent<Animator>()), ("sprinkle", sprinkle),
            ("coklat", coklat.GetComponent<SpriteRenderer>()), ("imageSprikle", sprinkle.GetComponent<SpriteRenderer>()),
            ("btn_next", next), ("glitterCoklat", glitter), ("glowPiring", glows));
        foreach (var plate in glows)
        {
            // Reads the number back off the glow's name, so glow piring 3 gives Sprinkles 3, which
            // serves as both the sprite name and the HandleClick key.
            string id = "Sprinkles " + plate.name.Substring("glow piring ".Length);
            // id is a new local on each pass, so every click closure keeps its own.
            OnTouch(Sprite(id, null, "Sprinkles/" + id, typeof(BoxCollider2D)), click: () => dressup.HandleClick(id, null))
                .transform.localPosition = plate.transform.localPosition;
        }
        OnClick(next, dressup.Btn_nextScene);
        // Listener of the pour's onComplete event, so SparnkleUdahTuang runs when that animation
        // reports its end; onStart gets an empty event.
        var poured = new UnityEvent();
        poured.AddListener(dressup.SparnkleUdahTuang);
        Set(tuang.GetComponent<AnimationEvent>(), ("onStart", new UnityEvent()), ("onComplete", poured));
    }
}
