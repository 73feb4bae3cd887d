/*
 * Menu button handlers that quit, toggle all audio, start a new game at build index 1, return to
 * index 0, or open the Instructions scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class MenuButtons : MonoBehaviour
{

    public void Quit()
    {
        Application.Quit();
    }

    public void Mute()
    {
        // Pausing the AudioListener silences every source at once, and a second press restores
        // them.
        AudioListener.pause = !AudioListener.pause;
    }

    public void Play()
    {
        // A new game starts with full health and no powers picked up.
        Player_Movement.currhp = 2000f;
        Player_Movement.fpenabled = false;
        Player_Movement.spenabled = false;
        SceneManager.LoadScene(1);
    }

    public void MainMenu()
    {
        SceneManager.LoadScene(0);
    }
    public void Manual()
    {
        SceneManager.LoadScene("Instructions");
    }

}
