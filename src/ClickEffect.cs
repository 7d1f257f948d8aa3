/*
 * Keeps one particle emitter that persists across scenes and follows the mouse, emitting while the
 * left button is held.
 */
using UnityEngine;

public class ClickEffect : MonoBehaviour
{
    static ClickEffect instance;
    ParticleSystem particle;
    RezTween timer;

    void Start()
    {
        // The first instance survives scene loads; any later copy destroys its own GameObject.
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else if(instance != this)
        {
            Destroy(this.gameObject);
        }

        particle = GetComponent<ParticleSystem>();
        particle.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if(Input.GetMouseButtonDown(0))
        {
            particle.Play();
        }

        if(Input.GetMouseButtonUp(0))
        {
            particle.Stop();
        }
    }
}
