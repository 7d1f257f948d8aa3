// The reception: the customer walks to the desk and shows an order in a balloon; the player picks
// one of five moulds (locked ones greyed, with a padlock) and the customer reacts; the hint hand.
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>The moulds in the order of their buttons and item ids.</summary>
    public static readonly string[] moulds = { "box", "love", "round", "cat", "star" };

    static partial void RegisterReception()
    {
        // The scene is registered as "Resepsionis", and Execute loads it by that name.
        Engine.RegisterScene("Resepsionis", BuildReception);
        Prefab("Prefab/Control", () => Ui("Control", null, typeof(Image), typeof(AlphaRingUI)));
        Prefab("Prefab/tanganTaps", () => Sprite("tanganTaps", null, "UI/tangan"));
    }

    static void BuildReception()
    {
        MainCamera();
        // The customer starts in "jalan" at x 7.
        Customer("jalan", new Vector3(7f, -1.54f, 0));
        // The balloon's three children get no sprite path, and the balloon starts inactive.
        var balloon = Sprite("balon kata", null, "UI/balon kata");
        var up = Sprite("cetakan up", balloon, null);
        var choco = Sprite("coklat", balloon, null);
        var down = Sprite("cetakan down", balloon, null);
        balloon.SetActive(false);

        var canvas = Ui("Canvas Story");
        var select = Ui("select cetakan", canvas);
        // One x per button, all at y -212.
        float[] x = { -357, -178, 9, 195, 361 };
        GameObject[] buttons = new GameObject[5], locks = new GameObject[5], anims = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            buttons[i] = Ui(moulds[i], select, typeof(Image), typeof(Button));
            ((RectTransform)buttons[i].transform).anchoredPosition = new Vector2(x[i], -212);
            // A mould named "box" loads "Cetakan/box up".
            buttons[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Cetakan/" + moulds[i] + " up");
            // Every button starts grey at 0.5 with its Button component off, which Show prints as
            // "disabled".
            buttons[i].GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
            buttons[i].GetComponent<Button>().enabled = false;
            locks[i] = Ui("gembok " + moulds[i], buttons[i], typeof(Image));
            anims[i] = Ui("anim gembok " + moulds[i], buttons[i], typeof(Animator), typeof(DestroyGembok));
            anims[i].GetComponent<DestroyGembok>().gembok = locks[i];
        }
        var hand = Ui("tanganTaps", canvas, typeof(Image), typeof(scaleRingUI));
        ((RectTransform)hand.transform).anchoredPosition = new Vector2(-357, -150);
        Set(hand.GetComponent<scaleRingUI>(), ("scaleTO", new Vector3(0.8f, 0.8f, 1)), ("ScaleGO", Vector3.one));
        hand.SetActive(false);

        var manager = Obj("SceneManager", null, typeof(SceneResepsionis), typeof(CheckUnlock));
        var scene = manager.GetComponent<SceneResepsionis>();
        // A foreach variable is new on each pass, so each button passes its own name, such as
        // "box", with null.
        foreach (var mould in buttons) OnClick(mould, () => scene.HandleClick(mould.name, null));
        var check = Set(manager.GetComponent<CheckUnlock>(), ("sceneResepsionis", scene));
        check.cetakan = buttons;
        check.gembok = locks;
        check.animGembok = anims;
        // The Set runs after CheckUnlock already holds this scene, with a delay of 3.5 for
        // selectCetakan.
        Set(scene, ("selectCetakan", select), ("delaySelectCetakan", 3.5f), ("checkUnlock", check), ("balonKata", balloon),
            ("cetakanUp", up), ("cetakanDown", down), ("coklat", choco), ("tanganTaps", hand), ("canvasStory", canvas));
    }
}
