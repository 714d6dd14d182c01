using UnityEngine;
using UnityEngine.SceneManagement;

public class Reset : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Reloading "Main" rebuilds the scene, restarting the timer and scores.
        if (Input.GetKeyDown(KeyCode.Escape))
            SceneManager.LoadScene("Main");
    }
}
