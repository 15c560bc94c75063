/*
 * Plays the ending sequence. On start it resets the saved run data, scrolls the background
 * downward and, after two seconds, fades a full-screen image in, then brightens it onto the ending
 * sprite. The lobby button, the exit button and quitting the application all zero the Save flag
 * and reset the same run keys before leaving.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class EndingControlloer : MonoBehaviour
{
    public Transform background;
    public GameObject fade;

    public Sprite ending;
    static float speed = 2f;

    private void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("Save", 0);
        SetData();
    }

    void Start()
    {
        fade.SetActive(false);
        SetData();
        StartCoroutine(MoveBackground());
        StartCoroutine(FadeIn());
    }

    IEnumerator MoveBackground()
    {
        float time = 0;
        while (time < 5)
        {
            time += Time.deltaTime;

            // The step is a fixed two units per frame, not scaled by deltaTime, so the distance
            // covered in the five seconds depends on frame rate.
            Vector2 position = new Vector2(background.position.x, background.position.y - speed);
            background.position = position;
            yield return null;
        }
        yield return null;
    }

    IEnumerator FadeIn()
    {
        yield return new WaitForSeconds(2f);
        fade.SetActive(true);

        Image image = fade.GetComponent<Image>();
        float a = 0;

        do
        {
            a += Time.deltaTime;
            // Alpha climbs from 0 by deltaTime until it passes 1, so the fade lasts about one
            // second; FadeOut starts only after it ends.
            Color color = new Vector4(image.color.r, image.color.g, image.color.b, a);
            image.color = color;
            yield return null;

        } while (a <= 1f);

        StartCoroutine(FadeOut());
    }

    IEnumerator FadeOut()
    {
        Image image = fade.GetComponent<Image>();
        Debug.Log(image);
        image.sprite = ending;
        float a = 0;

        do
        {
            a += Time.deltaTime;
            // Alpha stays at 1 while the RGB tint rises from black to white, revealing the ending
            // sprite.
            Color color = new Vector4(a, a, a, 1);
            image.color = color;
            yield return null;

        } while (a <= 1f);
        yield return null;
    }

    void SetData()
    {
        // Restores the starting value of every run key: part and creature counters, Stage and Gold
        // become 0, and MentalHp becomes 100.
        PlayerPrefs.SetInt("Oar(Clone)", 0);
        PlayerPrefs.SetInt("Sail(Clone)", 0);
        PlayerPrefs.SetInt("ShipHandle(Clone)", 0);
        PlayerPrefs.SetInt("Window(Clone)", 0);

        PlayerPrefs.SetInt("FlyingFish(Clone)", 0);
        PlayerPrefs.SetInt("Ghost(Clone)", 0);
        PlayerPrefs.SetInt("Mermaid(Clone)", 0);
        PlayerPrefs.SetInt("Shark(Clone)", 0);
        PlayerPrefs.SetInt("Whale(Clone)", 0);

        PlayerPrefs.SetInt("Rack1(Clone)", 0);
        PlayerPrefs.SetInt("Rack2(Clone)", 0);

        PlayerPrefs.SetInt("Kit(Clone)", 0);

        PlayerPrefs.SetInt("Stage", 0);
        PlayerPrefs.SetInt("MentalHp", 100);
        PlayerPrefs.SetInt("Gold", 0);
    }

    public void LobbyClickButton()
    {
        PlayerPrefs.SetInt("Save", 0);
        SetData();       

        SceneManager.LoadScene("Lobby");
        
    }

    public void ExitClickButton()
    {
        PlayerPrefs.SetInt("Save", 0);
        SetData();

        Application.Quit();
    }
}
