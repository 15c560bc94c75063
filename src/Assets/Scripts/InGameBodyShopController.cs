/*
 * Drives the body shop screen. When enabled, it reads PlayerPrefs counters to show each ship part
 * as intact or damaged and prints how many spare parts of each kind are held. Damage comes from
 * creature counters: Shark for the oar, FlyingFish plus Whale for the sail, Mermaid for the
 * handle, and Rack1 plus Rack2 for the windows and main body. The repair buttons spend three
 * spares to clear that damage and swap the images back. The store and voyage buttons load other
 * scenes, and quitting the application resets the run through SetData.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InGameBodyShopController : MonoBehaviour
{
    /// <summary>
    /// Intact images, one per part; each is paired with a damage image below, and the two are
    /// toggled in opposite directions.
    /// </summary>
    [SerializeField] GameObject oar_Img;
    [SerializeField] GameObject sail_Img;
    [SerializeField] Image shipHandle_Img;
    [SerializeField] Image mainBody_Img;
    [SerializeField] Image window1_Img;
    [SerializeField] Image window2_Img;
    [SerializeField] Image window3_Img;

    [SerializeField] GameObject oar_Damage;
    [SerializeField] Image sail_Damage;
    [SerializeField] Image shipHandle_Damage;
    [SerializeField] Image mainBody_Damage;
    [SerializeField] Image window1_Damage;
    [SerializeField] Image window2_Damage;
    [SerializeField] Image window3_Damage;


    /// <summary>
    /// Labels show spare counts as "n/3", three being the cost of one repair.
    /// </summary>
    [SerializeField] Text oarText;
    [SerializeField] Text sailText;
    [SerializeField] Text shipHandleText;
    [SerializeField] Text windowText;

    private void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("Save", 0);
        SetData();
    }

    /// <summary>
    /// Refreshes the view each time the object is enabled, so counts changed in other scenes appear
    /// on return.
    /// </summary>
    void OnEnable()
    {
        GetShipState();
        GetPartCount();
    }

    /// <summary>
    /// Leaving through these buttons keeps every PlayerPrefs value, unlike quitting the
    /// application.
    /// </summary>
    public void StoreClick()
    {
        SceneManager.LoadScene("Store");
    }

    public void VoyageClick()
    {
        SceneManager.LoadScene("InGameVoyage");
    }

    void GetShipState()
    {
        if (PlayerPrefs.GetInt("Shark(Clone)") == 0)
        {
            oar_Img.SetActive(true);
            oar_Damage.SetActive(false);
        }
        else
        {
            oar_Img.SetActive(false);
            oar_Damage.SetActive(true);
        }

        // Either creature damages the sail; a sum of 0 means the sail is intact.
        if (PlayerPrefs.GetInt("FlyingFish(Clone)") + PlayerPrefs.GetInt("Whale(Clone)") == 0)
        {
            sail_Img.SetActive(true);
            sail_Damage.gameObject.SetActive(false);
        }
        else
        {
            sail_Img.SetActive(false);
            sail_Damage.gameObject.SetActive(true);
        }

        if (PlayerPrefs.GetInt("Mermaid(Clone)") == 0)
        {
            shipHandle_Img.gameObject.SetActive(true);
            shipHandle_Damage.gameObject.SetActive(false);
        }
        else
        {
            shipHandle_Img.gameObject.SetActive(false);
            shipHandle_Damage.gameObject.SetActive(true);
        }

        // Uses the combined Rack total: 0 shows all three windows intact, 1 damages window 1, 2
        // damages window 2, and anything higher damages window 3. The nonzero branches toggle only
        // that one pair, and the others keep their scene state.
        if (PlayerPrefs.GetInt("Rack1(Clone)") + PlayerPrefs.GetInt("Rack2(Clone)") == 0)
        {
            window1_Img.gameObject.SetActive(true);
            window2_Img.gameObject.SetActive(true);
            window3_Img.gameObject.SetActive(true);
            window1_Damage.gameObject.SetActive(false);
            window2_Damage.gameObject.SetActive(false);
            window3_Damage.gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Rack1(Clone)") + PlayerPrefs.GetInt("Rack2(Clone)") == 1)
        {
            window1_Img.gameObject.SetActive(false);
            window1_Damage.gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Rack1(Clone)") + PlayerPrefs.GetInt("Rack2(Clone)") == 2)
        {
            window2_Img.gameObject.SetActive(false);
            window2_Damage.gameObject.SetActive(true);
        }
        else
        {
            window3_Img.gameObject.SetActive(false);
            window3_Damage.gameObject.SetActive(true);
        }

        // The main body shows as damaged whenever the Rack total is nonzero.
        if (PlayerPrefs.GetInt("Rack1(Clone)") + PlayerPrefs.GetInt("Rack2(Clone)") == 0)
        {
            mainBody_Img.gameObject.SetActive(true);
            mainBody_Damage.gameObject.SetActive(false);
        }
        else
        {
            mainBody_Img.gameObject.SetActive(false);
            mainBody_Damage.gameObject.SetActive(true);
        }
    }

    void GetPartCount()
    {
        // For example, an Oar count of 4 displays as 4/3.
        oarText.text = PlayerPrefs.GetInt("Oar(Clone)").ToString() + "/3";
        sailText.text = PlayerPrefs.GetInt("Sail(Clone)").ToString() + "/3";
        shipHandleText.text = PlayerPrefs.GetInt("ShipHandle(Clone)").ToString() + "/3";
        windowText.text = PlayerPrefs.GetInt("Window(Clone)").ToString() + "/3";
    }
    public void OarRepair()
    {
        // Needs at least three spare oars and existing shark damage; for example, 5 oars become 2
        // and Shark drops to 0. Without both, nothing changes.
        if (PlayerPrefs.GetInt("Oar(Clone)") >= 3 && PlayerPrefs.GetInt("Shark(Clone)") > 0)
        {
            int partCount = PlayerPrefs.GetInt("Oar(Clone)");
            partCount -= 3;
            PlayerPrefs.SetInt("Oar(Clone)", partCount);
            PlayerPrefs.SetInt("Shark(Clone)", 0);

            oar_Img.SetActive(true);
            oar_Damage.SetActive(false);
        }
    }

    public void shipHandleRepair()
    {
        // Works like the oar repair, keyed on ShipHandle spares and Mermaid damage.
        if (PlayerPrefs.GetInt("ShipHandle(Clone)") >= 3 && PlayerPrefs.GetInt("Mermaid(Clone)") > 0)
        {
            int partCount = PlayerPrefs.GetInt("ShipHandle(Clone)");
            partCount -= 3;
            PlayerPrefs.SetInt("ShipHandle(Clone)", partCount);
            PlayerPrefs.SetInt("Mermaid(Clone)", 0);

            shipHandle_Img.gameObject.SetActive(true);
            shipHandle_Damage.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each repair spends three spare windows and lowers the Rack total one step, storing the new
    /// value in Rack1 and clearing Rack2: 3 or more becomes 2, 2 becomes 1, and 1 becomes 0. A
    /// total of 0 spends nothing.
    /// </summary>
    public void windowRepair()
    {
        if (PlayerPrefs.GetInt("Window(Clone)") >= 3)
        {
            if (PlayerPrefs.GetInt("Rack1(Clone)") + PlayerPrefs.GetInt("Rack2(Clone)") >= 3)
            {
                // From a total of three or more, window 3 is restored first.
                window3_Img.gameObject.SetActive(true);
                window3_Damage.gameObject.SetActive(false);
                int partCount = PlayerPrefs.GetInt("Window(Clone)");
                partCount -= 3;
                PlayerPrefs.SetInt("Window(Clone)", partCount);
                PlayerPrefs.SetInt("Rack1(Clone)", 2);
                PlayerPrefs.SetInt("Rack2(Clone)", 0);
            }
            else if (PlayerPrefs.GetInt("Rack1(Clone)") + PlayerPrefs.GetInt("Rack2(Clone)") == 2)
            {
                window2_Img.gameObject.SetActive(true);
                window2_Damage.gameObject.SetActive(false);
                int partCount = PlayerPrefs.GetInt("Window(Clone)");
                partCount -= 3;
                PlayerPrefs.SetInt("Window(Clone)", partCount);
                PlayerPrefs.SetInt("Rack1(Clone)", 1);
                PlayerPrefs.SetInt("Rack2(Clone)", 0);
            }
            else if (PlayerPrefs.GetInt("Rack1(Clone)") + PlayerPrefs.GetInt("Rack2(Clone)") == 1)
            {
                window1_Img.gameObject.SetActive(true);
                window1_Damage.gameObject.SetActive(false);
                int partCount = PlayerPrefs.GetInt("Window(Clone)");
                partCount -= 3;
                PlayerPrefs.SetInt("Window(Clone)", partCount);
                PlayerPrefs.SetInt("Rack1(Clone)", 0);
                PlayerPrefs.SetInt("Rack2(Clone)", 0);
            }
        }
    }

    public void sailRepair()
    {
        // One repair clears both sail counters at once.
        if (PlayerPrefs.GetInt("Sail(Clone)") >= 3 && PlayerPrefs.GetInt("FlyingFish(Clone)") + PlayerPrefs.GetInt("Whale(Clone)") > 0)
        {
            int partCount = PlayerPrefs.GetInt("Sail(Clone)");
            partCount -= 3;
            PlayerPrefs.SetInt("Sail(Clone)", partCount);
            PlayerPrefs.SetInt("FlyingFish(Clone)", 0);
            PlayerPrefs.SetInt("Whale(Clone)", 0);
           

            sail_Img.SetActive(true);
            sail_Damage.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Writes the same starting values as the ending screen: all part and creature counters 0,
    /// Stage 0, Gold 0 and MentalHp 100.
    /// </summary>
    void SetData()
    {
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

    public void Quit()
    {
        // Quitting raises OnApplicationQuit, so the run data is reset on the way out.
        Application.Quit();
    }
}
