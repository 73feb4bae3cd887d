/*
 * Pause menu buttons; Resume hides the menu and sets the time scale back to 1 after
 * Player_Movement froze it with Escape.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
    public GameObject pmenu;

    public void Quit()
    {
        Application.Quit();
    }

    public void Mute()
    {
        AudioListener.pause = !AudioListener.pause;
    }

    public void Resume()
    {
        pmenu.SetActive(false);
        Time.timeScale = 1;
    }

}
