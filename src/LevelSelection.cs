/*
 * Level-select screen: Start shows Btn, and each of the seven pressN handlers hides it, stores N
 * under the PlayerPrefs key "Level" and starts loading the scene Level1 asynchronously. Only the
 * stored number differs between the handlers, so all of them load the same scene and the chosen
 * level travels through PlayerPrefs alone.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour
{
    public GameObject Btn;
    // Start is called before the first frame update
    void Start()
    {
        Btn.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void press1()
    {
        Btn.SetActive(false);
        // The value is written before the load begins, and PlayerPrefs outlives the scene change,
        // so code in the loaded scene can read it.
        PlayerPrefs.SetInt("Level", 1);
        SceneManager.LoadSceneAsync("Level1");
    }

    public void press2()
    {
        Btn.SetActive(false);
        PlayerPrefs.SetInt("Level", 2);
        SceneManager.LoadSceneAsync("Level1");
    }

    public void press3()
    {
        Btn.SetActive(false);
        PlayerPrefs.SetInt("Level", 3);
        SceneManager.LoadSceneAsync("Level1");
    }
    public void press4()
    {
        Btn.SetActive(false);
        PlayerPrefs.SetInt("Level", 4);
        SceneManager.LoadSceneAsync("Level1");
    }
    public void press5()
    {
        Btn.SetActive(false);
        PlayerPrefs.SetInt("Level", 5);
        SceneManager.LoadSceneAsync("Level1");
    }

    public void press6()
    {
        Btn.SetActive(false);
        PlayerPrefs.SetInt("Level", 6);
        SceneManager.LoadSceneAsync("Level1");
    }
    public void press7()
    {
        Btn.SetActive(false);
        PlayerPrefs.SetInt("Level", 7);
        SceneManager.LoadSceneAsync("Level1");
    }
}
