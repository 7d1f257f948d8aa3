/*
 * Starts a customer animation by its configured state name and swaps the face sprite to match an
 * expression, so the body animation and the face can be kept in step.
 */
using UnityEngine;
using Stores;

public class ControlAnimatorChara : MonoBehaviour
{

    [SerializeField]
    private SpriteRenderer face;
    [SerializeField]
    private string idAnim;
    [SerializeField]
    private Animator playAnimChara;
    private void Start()
    {
        playAnimChara.Play(idAnim);
    }

    /// <summary>
    /// Each expression maps to a sprite named after the eye id in Reg plus a face phrase; for
    /// example, eye id 2 with "sedih" loads Face/2 Muka sedih. The expressions "jalan" and "idle"
    /// share the same face, and any other name leaves the current face unchanged.
    /// </summary>
    public void ChangeFaceAnimator(string expression)
    {
        switch (expression)
        {
            case "dadah":
                face.sprite = Resources.Load<Sprite>("Face/" + Reg.EyescurrentCustomer + " Muka buka mulut");
                break;
            case "terkejut":
                face.sprite = Resources.Load<Sprite>("Face/" + Reg.EyescurrentCustomer + " Muka Mulut O");
                break;
            case "seneng":
                face.sprite = Resources.Load<Sprite>("Face/" + Reg.EyescurrentCustomer + " Muka senang");
                break;
            case "jalan":
                face.sprite = Resources.Load<Sprite>("Face/" + Reg.EyescurrentCustomer + " Muka senyum");
                break;
            case "idle":
                face.sprite = Resources.Load<Sprite>("Face/" + Reg.EyescurrentCustomer + " Muka senyum");
                break;
            case "sedih":
                face.sprite = Resources.Load<Sprite>("Face/" + Reg.EyescurrentCustomer + " Muka sedih");
                break;

        }
    }
}
