/*
 * Dresses the customer character with sprites from Resources and shares the chosen look through
 * Reg. On the first Start, while Reg.customerCome is false, it picks a random customer number,
 * starts the walk-in tween, loads hair, dress and face for that number, and writes the chosen
 * sprite names into Reg. On later Starts it rebuilds the same look from those stored names instead
 * of rolling again.
 */
using UnityEngine;

public class Chara : MonoBehaviour
{
    /// <summary>
    /// Animator whose jalan and dadah states are played by BuyerToMenuDesk.
    /// </summary>
    [SerializeField]
    private Animator animChara;
    public SpriteRenderer dress, lengankiri, lengankanan, hair;
    public GameObject backHair;
    public SpriteRenderer face;

    void Start()
    {
        if (Reg.customerCome == false)
        {
            
            Reg.customerCome = true;
            // The integer overload excludes its upper bound, so the number is 1 to 7. It also
            // picks the front and back hair sprite names just below.
            Reg.currentCustomer = Random.RandomRange(1, 8);
            BuyerToMenuDesk();
            // The sleeves are cleared first, so only cases that assign them show sleeves and every
            // other case leaves them empty.
            lengankanan.sprite = null;
            lengankiri.sprite = null;
            hair.sprite = Resources.Load<Sprite>("Hair/" + "Rambut depan " + Reg.currentCustomer);
            backHair.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Hair/" + "Rambut Belakang " + Reg.currentCustomer);

            // Each case sets the dress and face and stores the face's leading number in
            // Reg.EyescurrentCustomer. Cases 4 and 5 also remove the back hair loaded above.
            switch (Reg.currentCustomer)
            {
                case 1:
                    dress.sprite = Resources.Load<Sprite>("dress/" + "Baju 3");
                    face.sprite = Resources.Load<Sprite>("Face/" + "1 Muka senyum");
                    Reg.EyescurrentCustomer = 1;
                    break;

                case 2:
                    dress.sprite = Resources.Load<Sprite>("dress/" + "Baju 2");
                    face.sprite = Resources.Load<Sprite>("Face/" + "3 Muka senyum");
                    Reg.EyescurrentCustomer = 3;
                    break;

                case 3:
                    dress.sprite = Resources.Load<Sprite>("dress/" + "Baju 1");
                    lengankanan.sprite = Resources.Load<Sprite>("dress/" + "tangan baju kanan");
                   lengankiri.sprite = Resources.Load<Sprite>("dress/" + "tangan baju kiri");
                    face.sprite = Resources.Load<Sprite>("Face/" + "2 Muka senyum");
                    Reg.EyescurrentCustomer = 2;
                    break;

                case 4:
                    dress.sprite = Resources.Load<Sprite>("dress/" + "Baju 1");
                    backHair.GetComponent<SpriteRenderer>().sprite = null;
                    lengankanan.sprite = Resources.Load<Sprite>("dress/" + "tangan baju kanan");
                    lengankiri.sprite = Resources.Load<Sprite>("dress/" + "tangan baju kiri");
                    face.sprite = Resources.Load<Sprite>("Face/" + "2 Muka senyum");
                    Reg.EyescurrentCustomer = 2;
                    break;

                case 5:
                    dress.sprite = Resources.Load<Sprite>("dress/" + "Baju 2");
                    hair.sprite = Resources.Load<Sprite>("Hair/" + "Rambut depan 5");
                    backHair.GetComponent<SpriteRenderer>().sprite = null;
                    face.sprite = Resources.Load<Sprite>("Face/" + "6 Muka senyum");
                    Reg.EyescurrentCustomer = 6;
                    break;

                case 6:
                    dress.sprite = Resources.Load<Sprite>("dress/" + "Baju 3");
                    face.sprite = Resources.Load<Sprite>("Face/" + "4 Muka senyum");
                    Reg.EyescurrentCustomer = 4;
                    break;

                case 7:
                    dress.sprite = Resources.Load<Sprite>("dress/" + "Baju 5");
                    face.sprite = Resources.Load<Sprite>("Face/" + "5 Muka senyum");
                    Reg.EyescurrentCustomer = 5;
                    break;
                case 8:
                    dress.sprite = Resources.Load<Sprite>("dress/" + "Baju 3");
                    face.sprite = Resources.Load<Sprite>("Face/" + "4 Muka senyum");
                    Reg.EyescurrentCustomer = 4;
                    break;
                case 9:
                    dress.sprite = Resources.Load<Sprite>("dress/" + "Baju 4");
                    face.sprite = Resources.Load<Sprite>("Face/" + "3 Muka senyum");
                    Reg.EyescurrentCustomer = 3;
                    break;
            }

            // The back hair name is stored only when a sprite is present, so after a case that
            // cleared it, Reg.idRambutBlkang keeps its earlier value.
            if (backHair.GetComponent<SpriteRenderer>().sprite != null)
                Reg.idRambutBlkang = backHair.GetComponent<SpriteRenderer>().sprite.name;
            // Sleeve names are stored only when both sleeve sprites exist; otherwise these Reg
            // fields are left as they were.
            if (lengankanan.sprite != null && lengankiri.sprite != null)
            {
                Reg.idLenganKanan = lengankanan.sprite.name;
                Reg.idLengankiri = lengankiri.sprite.name;
            }
            Reg.idBaju = dress.sprite.name;
            Reg.idRambutDpn = hair.sprite.name;
            Reg.idFace = face.sprite.name;
        }
        else {
            // Rebuilds the look from the names saved on the first Start, loading them from the
            // same Hair, dress and Face folders.
            hair.sprite = Resources.Load<Sprite>("Hair/" + Reg.idRambutDpn);
            backHair.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Hair/" + Reg.idRambutBlkang);
            dress.sprite = Resources.Load<Sprite>("dress/" + Reg.idBaju);
            lengankanan.sprite = Resources.Load<Sprite>("dress/" + Reg.idLenganKanan);
            lengankiri.sprite = Resources.Load<Sprite>("dress/" + Reg.idLengankiri);
            face.sprite = Resources.Load<Sprite>("Face/" + Reg.idFace);

        }
    }

    /// <summary>
    /// Plays the walk animation and runs two 3.5 second tweens together: one grows the character to
    /// 0.9 scale, the other moves it to local point (-4.22, -1.54). When the scale tween finishes,
    /// the dadah animation plays.
    /// </summary>
    void BuyerToMenuDesk()
    {
        animChara.Play("jalan");
        LeanTween.scale(this.gameObject, new Vector2(0.9f, 0.9f), 3.5f).setOnComplete(() => {
            animChara.Play("dadah");
        });
        LeanTween.moveLocal(this.gameObject, new Vector2(-4.22f, -1.54f), 3.5f);
    }
}
