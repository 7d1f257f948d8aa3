/*
 * Removes a one-off effect after currentTime seconds, either by destroying its object or, when
 * dontDestroyGameobject is set, by only deactivating it and leaving it in the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EfekBintang : MonoBehaviour
{
    public float currentTime;
    [SerializeField]
    private bool dontDestroyGameobject;

    void Start()
    {
        StartCoroutine(DestroyBintang(currentTime));
    }

    IEnumerator DestroyBintang(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        if (!dontDestroyGameobject){
            Destroy(gameObject);
        }
        else{
            gameObject.SetActive(false);
        }
    }
}
