/*
 * Rocks this object back and forth by tweening its Z rotation to 15 and then -15 degrees, one
 * second each; each tween's completion starts the other.
 */
using UnityEngine;

public class RotateUi : MonoBehaviour
{

   [SerializeField]
    private GameObject objectToRotate;

    void Start()
    {
        RotateLeft();
    }
    void RotateLeft(){
        LeanTween.rotateZ(gameObject, 15f, 1f).setOnComplete(RotateRight);
    }
    void RotateRight(){
        LeanTween.rotateZ(gameObject, -15f, 1f).setOnComplete(RotateLeft);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
