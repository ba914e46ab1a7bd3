/*
 * Opens the game's page and the free games page in the browser.
 */
using UnityEngine;

public class URLsManager : MonoBehaviour
{
    public static URLsManager instance;
    public string gameURL;
    public string freeGamesURL;

    void Awake()
    {
        instance = this;
    }

    public void OpenGameURL()
    {
        Application.OpenURL(gameURL);
    }

    public void OpenFreeGamesURL()
    {
        Application.OpenURL(freeGamesURL);
    }
}
