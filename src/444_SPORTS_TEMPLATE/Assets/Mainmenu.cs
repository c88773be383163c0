/*
 * Button handlers that load scenes asynchronously: build index 1 to play, "GameScene" to restart,
 * and index 0 for the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Mainmenu : MonoBehaviour
{
   public void PlayGame()
    {
        SceneManager.LoadSceneAsync(1);
    }

    public void RestartButton()
    {
        SceneManager.LoadSceneAsync("GameScene");
    }

     public void MainMenu()
    {
        SceneManager.LoadSceneAsync(0);
    }
}
