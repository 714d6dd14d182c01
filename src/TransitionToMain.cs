/*
 * Once Space is pressed, counts loadTime down each frame and loads the Main scene when it reaches
 * zero, while driving the fade-out animation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TransitionToMain : MonoBehaviour
{
    public bool playersReady;

    public float loadTime;

    public Animator fadeScreenAnim;

    // Start is called before the first frame update
    void Start()
    {
        playersReady = false;
        if(fadeScreenAnim == null)
            Debug.LogError(this.gameObject.GetComponent<TransitionToMain>() + " is missing " + this.gameObject.GetComponent<Animator>());
    }

    // Update is called once per frame
    void Update()
    {
        // The animator is set before the key check, so it gets the ready state one frame late.
        fadeScreenAnim.SetBool("readyToFadeOut", playersReady);
        // The OR keeps the flag set after the key is released.
        playersReady |= Input.GetKeyDown(KeyCode.Space);
        if(playersReady == true)
        {
            loadTime -= Time.deltaTime;
            if (loadTime <= 0)
                SceneManager.LoadScene("Main");
        }
    }
}
