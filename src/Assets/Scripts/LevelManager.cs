/*
 * Thin wrapper over SceneManager and Application that reads the active scene name, loads scenes by
 * name and quits the application.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public string getScene(){
        return SceneManager.GetActiveScene().name;
    }
    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public void Quit()
    {
        Application.Quit();
    }


}
