/*
 * Runs two endless tween loops on this object. ScaleDown and ScaleUp pulse it between lowScale and
 * ScaleGameObject. MoveToTarget and BackToPosition move it to PosTarget and snap it back to
 * PosGameObject.
 */
using Debug = UnityEngine.Debug;
using UnityEngine;

public class Tangan : MonoBehaviour
{
    public Vector2 PosTarget;
    public Vector3 PosGameObject;
    public Vector2 ScaleGameObject;
    public Vector2 lowScale;
    // Start is called before the first frame update
    void Start()
    {
        LeanTween.moveLocal(this.gameObject, PosGameObject, 0f);
    }

    public void ScaleDown()
    {
        // The completion callback restarts the loop, so a single call keeps it pulsing for as long
        // as the tweens run.
        LeanTween.scale(this.gameObject, lowScale, 0.5f).setOnComplete(ScaleUp);
        LeanTween.moveLocal(this.gameObject, PosGameObject, 0f);
    }

    void ScaleUp()
    {
        LeanTween.scale(this.gameObject, ScaleGameObject, 0f).setOnComplete(ScaleDown);
    }

    public void MoveToTarget()
    {
        LeanTween.scale(this.gameObject, lowScale, 0.5f);
        LeanTween.moveLocal(this.gameObject, PosTarget, 1)
                .setOnComplete(BackToPosition);
    }

    void BackToPosition()
    {
        LeanTween.scale(this.gameObject, ScaleGameObject, 0f);
        LeanTween.moveLocal(this.gameObject, PosGameObject, 0f).setOnComplete(MoveToTarget);
    }
}
