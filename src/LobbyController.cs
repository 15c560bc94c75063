/*
 * Lobby scene script that starts the background sound and loads the voyage scene from the start
 * button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LobbyController : MonoBehaviour
{
    public void StartButtonClick()
    {
        SceneManager.LoadScene("InGameVoyage");
    }
    public void Start()
    {
        SoundManager.instance.PlaySound();
    }
}
