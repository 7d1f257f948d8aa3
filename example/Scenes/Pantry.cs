// The pantry: five flavour bowls (locked ones with a padlock), the pour into the chosen mould, the
// fridge with its door, the alarm clock, the plate and the next button; the customer from Reg.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Host
{
    static partial void RegisterPantry()
    {
        // Registers the Pantry scene and four effect prefabs; only SprinkleStar passes 1.5 instead
        // of 1.
        Engine.RegisterScene("Pantry", BuildPantry);
        Prefab("Prefab/glitercoklat", () => Effect("glitercoklat", 1f));
        Prefab("Prefab/SprinkleStar", () => Effect("SprinkleStar", 1.5f));
        Prefab("Prefab/Effect/Exe", () => Effect("Exe", 1f));
        Prefab("Prefab/Effect/starsButton", () => Effect("starsButton", 1f));
    }

    static void BuildPantry()
    {
        MainCamera();
        Customer("idle", new Vector3(6f, -1.54f, 0));
        // The fridge keeps its collider on, while the door's collider starts off.
        var fridge = Sprite("kulkas", null, "Pantry/kulkas", typeof(Animator), typeof(BoxCollider2D));
        fridge.transform.localPosition = new Vector3(-3.9f, 1.5f, 0);
        var door = Sprite("tutup kulkas", fridge, "Pantry/tutup kulkas", typeof(BoxCollider2D));
        // The door draws at order 2; the mould uses 5.
        door.GetComponent<SpriteRenderer>().sortingOrder = 2;
        door.GetComponent<BoxCollider2D>().enabled = false;

        // The mould has no sprite path and starts with its collider off.
        var mould = Sprite("cetakan", null, null, typeof(BoxCollider2D), typeof(DraggedObject), typeof(Cetakan));
        mould.transform.localPosition = new Vector3(1.5f, -1f, 0);
        mould.GetComponent<SpriteRenderer>().sortingOrder = 5;
        mould.GetComponent<BoxCollider2D>().enabled = false;
        var poured = Sprite("coklat cetak", mould, null);
        // The poured chocolate starts at zero scale.
        poured.transform.localScale = Vector3.zero;
        var cetakan = mould.GetComponent<Cetakan>();
        cetakan.spritecetakanDown = Sprite("cetakan down", mould, null).GetComponent<SpriteRenderer>();
        cetakan.spritecetakanUp = Sprite("cetakan up", mould, null).GetComponent<SpriteRenderer>();
        cetakan.Coklat = poured.GetComponent<SpriteRenderer>();
        var drag = mould.GetComponent<DraggedObject>();
        // originalPos must be read after the mould is placed at (1.5, -1); targetPos is the
        // fridge's (-3.9, 1.5).
        drag.originalPos = mould.transform.localPosition;
        drag.targetPos = fridge.transform.localPosition;
        drag.Draglayer = 20;

        var bowl = Sprite("coklat mangkok", null, "Pantry/coklat mangkok");
        bowl.SetActive(false);
        // The pour object has no sprite. Its animation completion calls CoklatUdahTuang, as wired
        // at the end.
        var pour = Obj("anim coklat", null, typeof(Animator), typeof(AnimationEvent));
        // ids and at are parallel. Each id is both the sprite name under "Pantry/" and the string
        // passed to TuangCoklat.
        string[] ids = { "coklat", "starwberry", "marble", "vanila", "Matcha" };
        Vector2[] at = { new Vector2(-5.58f, -2.14f), new Vector2(-2.8f, -1.87f), new Vector2(-0.15f, -1.79f), new Vector2(-4f, -3.97f), new Vector2(-1.3f, -3.8f) };
        GameObject[] bowls = new GameObject[5], locks = new GameObject[5], anims = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            bowls[i] = Sprite(ids[i], null, "Pantry/" + ids[i], typeof(BoxCollider2D));
            bowls[i].transform.localPosition = at[i];
            bowls[i].GetComponent<BoxCollider2D>().enabled = false;
            locks[i] = Sprite("gembok " + ids[i], bowls[i], "UI/gembok");
            anims[i] = Obj("anim gembok " + ids[i], bowls[i], typeof(Animator), typeof(DestroyGembok));
            anims[i].GetComponent<DestroyGembok>().gembok = locks[i];
        }

        var canvas = Ui("Canvas");
        var next = Button("btn_next", canvas);
        next.SetActive(false);
        var alarm = Ui("jamWeker", canvas);
        var panel = Ui("panel", alarm, typeof(Image));
        // The panel is white with alpha 0.
        panel.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        var clock = Ui("jam", alarm, typeof(Image), typeof(Button), typeof(Animator), typeof(Jam), typeof(RotateUi));
        // The clock is its own objectToRotate.
        Set(clock.GetComponent<RotateUi>(), ("objectToRotate", clock));
        alarm.SetActive(false);

        // ScenePantry and CheckUnlockChoco share one SceneManager object.
        var manager = Obj("SceneManager", null, typeof(ScenePantry), typeof(CheckUnlockChoco));
        var scene = Set(manager.GetComponent<ScenePantry>(), ("cetakan", mould), ("coklatCetak", poured), ("coklatMangkok", bowl),
            ("animCoklat", pour.GetComponent<Animator>()), ("btn_next", next), ("jamWeker", alarm),
            ("animKulkas", fridge.GetComponent<Animator>()), ("tutupKulkas", door));
        // animGembok is assigned directly on the value Set returns.
        Set(manager.GetComponent<CheckUnlockChoco>(), ("choco", bowls), ("gembokChoco", locks)).animGembok = anims;
        var jam = Set(clock.GetComponent<Jam>(), ("sceneManager", scene));
        jam.parentJam = alarm;
        jam.jam = clock;
        jam.panels = panel;
        for (int i = 0; i < 5; i++)
        {
            // The loop variable i is shared by all passes, so a lambda reading ids[i] would see i
            // = 5 and go out of range. Each pass copies its own id instead.
            string id = ids[i];
            OnTouch(bowls[i], click: () => scene.TuangCoklat(id));
        }
        // Down runs Drag then CheckPanah(true). Up runs Unclicked, CheckCoklat and
        // CheckPanah(false), in that order.
        OnTouch(mould, down: () => { drag.Drag(); cetakan.CheckPanah(true); },
            up: () => { drag.Unclicked(); cetakan.CheckCoklat(); cetakan.CheckPanah(false); });
        // The fridge calls TutupKulkas and the door calls BukaKulkas.
        OnTouch(fridge, click: scene.TutupKulkas);
        OnTouch(door, click: scene.BukaKulkas);
        OnClick(clock, jam.TurnOffAlram);
        OnClick(next, scene.Btn_nextStep);
        var events = pour.GetComponent<AnimationEvent>();
        // Both events are created before the listener is added.
        events.onStart = new UnityEvent();
        events.onComplete = new UnityEvent();
        events.onComplete.AddListener(scene.CoklatUdahTuang);
    }
}
