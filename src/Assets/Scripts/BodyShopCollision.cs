/*
 * Counts stages in PlayerPrefs whenever an object tagged Player touches this collider. Below stage
 * 2 it loads the InGameBodyShop scene, and from stage 2 up it loads Ending. On enable it places
 * itself at a height chosen by that same counter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BodyShopCollision : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Stage 0 becomes 1 and 1 becomes 2, each loading the shop.
        if (collision.gameObject.tag == "Player" && PlayerPrefs.GetInt("Stage") < 2)
        {
            int stage = PlayerPrefs.GetInt("Stage");
            stage++;
            PlayerPrefs.SetInt("Stage", stage);

            SceneManager.LoadScene("InGameBodyShop");
        }

        else if (collision.gameObject.tag == "Player" && PlayerPrefs.GetInt("Stage") >= 2)
        {
            SceneManager.LoadScene("Ending");
        }
    }

    private void OnEnable()
    {
        // Stages above 2 keep the position set in the scene.
        switch (PlayerPrefs.GetInt("Stage"))
        {
            case 0:
                transform.position = new Vector3(0f, 26f);
                break;
            case 1:
                transform.position = new Vector3(0f, 32f);
                break;
            case 2:
                transform.position = new Vector3(0f, 38f);
                break;
            default:
                break;
        }
    }
}
