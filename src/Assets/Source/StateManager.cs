/*
 * Holds the player's gold, seeded to 100 in PlayerPrefs on first run and loaded at Start, and
 * shows the gold and item info in UI text.
 */
using UnityEngine;
using UnityEngine.UI;

public class StateManager : Manager<StateManager>
{
    [SerializeField] // Inspector창에서 초기화 가능
    private Text GoldText;

    private int gold;

    [SerializeField]
    private Text InfoText;

    public Button[] buttons;

    public int Gold
    {
        get
        {
            return gold;
        }
        set
        {
            gold = value;
            // Only the label is refreshed here; PlayerPrefs is not written.
            GoldText.text = gold.ToString() + " 골드";
        }
    }

    private void Awake()
    {
        // Awake runs before Start, so the key exists when Start reads it.
        if (!PlayerPrefs.HasKey("Gold"))
        {
            PlayerPrefs.SetInt("Gold", 100);
        }
    }

    private void Start()
    {
        Gold = PlayerPrefs.GetInt("Gold");
    }

    public void SetInfoText(string str)
    {
        InfoText.text = str;
    }

    public void SetInfoText(Item item)
    {
        InfoText.text = item.GetInfo();
    }
}
