/*
 * Helpers for moving between scenes by build index. Each method loads the scene one or two after
 * the active one, or one before it. Awake stores the most recently woken instance in the static
 * instance property.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneMAnager : MonoBehaviour
{
   public static SceneMAnager instance {get;private set;}
    private void Awake()
    {
        instance = this;
    }

    public void LoadNextScene()
    {
        Debug.Log("bir sonraki sahne yükleniyor");
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
    }

     public void LoadNexteNextScene()
    {
        Debug.Log("bir sonraki sahne yükleniyor");
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+2);
    }

   
    public void LoadPreviausScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex-1);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
