/*
 * Button handler that loads the MainGame scene from the title screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartTitle : MonoBehaviour
{
    public void OnGameStart()
    {
        Debug.Log("ddd");
        SceneManager.LoadScene("MainGame");
    }
}
