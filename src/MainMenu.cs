using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject PlayBtn;
    public AudioClip BtnSound;
    // Start is called before the first frame update
    void Start()
    {
        PlayBtn.SetActive(true);
        // Clears the flag a scene-loading button may have left on, so the spinner doesn't carry
        // over into this menu.
        Loading.Loading1 = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Play()
    {
        gameObject.GetComponent<AudioSource>().clip = BtnSound;
        gameObject.GetComponent<AudioSource>().Play();
        PlayBtn.SetActive(false);
        // Turning the spinner on before the async load means it shows until the next scene's Start
        // clears it.
        Loading.Loading1 = true;
        SceneManager.LoadSceneAsync("Level1");
    }
}
