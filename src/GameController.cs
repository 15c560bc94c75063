/*
 * Drives the voyage scene: two frame timers spawn a randomly chosen prefab at a random x between
 * two markers, while the shop object drifts down toward the player. Progress and damage live in
 * PlayerPrefs counters keyed by the names Unity gives instantiated copies. Each frame, Update
 * rewrites the collection texts, and ShipState maps those counters onto intact or damaged part
 * images. Once the sail counters are above zero, spawning and drift only advance for a second
 * after each Space press. Damage to both oar and sail calls GameOver, which stops the loop until
 * Reset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class GameController : MonoBehaviour
{
    //게임오브젝트서 아이템 가져옴
    [SerializeField]
    private GameObject shipPlayer;

    //아이템
    [SerializeField]
    private GameObject lack1;
    [SerializeField]
    private GameObject lack2;

    //적
    [SerializeField]
    private GameObject shark;
    [SerializeField]
    private GameObject whale;
    [SerializeField]
    private GameObject flyingFish;
    [SerializeField]
    private GameObject mermaid;
    [SerializeField]
    private GameObject ghost;

    //수집
    [SerializeField]
    private GameObject oar;
    [SerializeField]
    private GameObject sail;
    [SerializeField]
    private GameObject shipHandle;
    [SerializeField]
    private GameObject window;
    [SerializeField]
    private GameObject kit;


    //생성 되는 지점
    [SerializeField]
    private Transform itemAndEnemyPool;
    [SerializeField]
    private Transform itemAndEnemyCreatePositionY;
    [SerializeField]
    private Transform itemAndEnemyCeatePositionLeftX;
    [SerializeField]
    private Transform itemAndEnemyCreatePositionRightX;

    //생성 시간
    private float itenAndEnemyCreateTimeMax = 1.5f;
    private float itenAndEnemyCreateTimer;
    private float itenAndEnemyCreateTimeMax2 = 2.3f;
    private float itenAndEnemyCreateTimer2;

    //리스트
    private List<GameObject> enemyList = new List<GameObject>();

    //UI 이미지
    //배
    [SerializeField]
    private GameObject oar_Img;
    [SerializeField]
    private GameObject sail_Img;
    [SerializeField]
    private Image shipHandle_Img;
    [SerializeField]
    private Image mainBody_Img;
    [SerializeField]
    private Image window1_Img;
    [SerializeField]
    private Image window2_Img;
    [SerializeField]
    private Image window3_Img;

    //데미지
    [SerializeField]
    private GameObject oar_Damage;
    [SerializeField]
    private Image sail_Damage;
    [SerializeField]
    private Image shipHandle_Damage;
    [SerializeField]
    private Image mainBody_Damage;
    [SerializeField]
    private Image window1_Damage;
    [SerializeField]
    private Image window2_Damage;
    [SerializeField]
    private Image window3_Damage;

    //수집품 텍스트
    [SerializeField]
    private Text oar_Text;
    [SerializeField]
    private Text sail_Text;
    [SerializeField]
    private Text shipHandle_Text;
    [SerializeField]
    private Text window_Text;

    //상태 텍스트
    [SerializeField]
    private Text gameOverText;

    //버튼
    [SerializeField]
    private Button resetButton;
    [SerializeField]
    private Button exitButton;

    //보급품
    [SerializeField]
    private GameObject bodyShop;

    //플레이어 애니메이터
    [SerializeField]
    private Animator playerAnimator;

    //상태 알림
    private int oarState = 0;
    private int sailState = 0;
    private int shipHandleState = 0;
    private int mainBodyState = 0;
    private int windowState = 0;

    //함정 관련
    private bool gameOver;
    private bool quit;
    private float spaceClickTimer;
    private float spaceClickTimeMax = 1f;
    private bool createItemAndEnemy;

    private void OnApplicationQuit()
    {
        // Clearing Save makes the next Start or OnEnable call SetData again, so the next session
        // begins from zeroed counters.
        PlayerPrefs.SetInt("Save", 0);
        SetData();
    }

    private void CreateItemAndEnemy(GameObject itemOrEnemy)
    {
        // Parents the copy under the pool, then places it in world space: x is uniform between the
        // left and right markers, y is the height marker's, and z becomes 0 through the Vector2
        // conversion.
        GameObject createItemOrEnemy = Instantiate(itemOrEnemy, itemAndEnemyPool);
        createItemOrEnemy.transform.position = new Vector2(Random.Range(itemAndEnemyCeatePositionLeftX.position.x, itemAndEnemyCreatePositionRightX.position.x), itemAndEnemyCreatePositionY.position.y);
        enemyList.Add(createItemOrEnemy);
    }
    private void CreateItemAndEnemy2(GameObject itemOrEnemy)
    {
        GameObject createItemOrEnemy = Instantiate(itemOrEnemy, itemAndEnemyPool);
        createItemOrEnemy.transform.position = new Vector2(Random.Range(itemAndEnemyCeatePositionLeftX.position.x, itemAndEnemyCreatePositionRightX.position.x), itemAndEnemyCreatePositionY.position.y);
        enemyList.Add(createItemOrEnemy);
    }
    private GameObject ChoiceItemAndEnemy()
    {
        // Integer Random.Range excludes the upper bound, so 0 to 11 each pick one prefab with a
        // 1/12 chance; for example, a roll of 4 yields the oar.
        int randomItem = Random.Range(0, 12);
        switch (randomItem)
        {
            case 0:
                return lack1;
            case 1:
                return shark;
            case 2:
                return whale;
            case 3:
                return flyingFish;
            case 4:
                return oar;
            case 5:
                return sail;
            case 6:
                return shipHandle;
            case 7:
                return window;
            case 8:
                return lack2;
            case 9:
                return mermaid;
            case 10:
                return ghost;
            case 11:
                return kit;
            default:
                return lack2;

        }

    }
    private void Awake()
    {
    }
    private void Start()
    {
        // OnEnable runs before Start, so this check usually finds Save already set to 1 and skips
        // SetData.
        if(PlayerPrefs.GetInt("Save") == 0)
        {
            SetData();
            PlayerPrefs.SetInt("Save", 1);
        }
        SoundManager.instance.PlaySound();
    }
    private void OnEnable()
    {
        if (PlayerPrefs.GetInt("Save") == 0)
        {
            SetData();
            PlayerPrefs.SetInt("Save", 1);
        }
            // Hides the game-over UI and resumes the update loop each time this object is enabled.
            Reset();

        // Higher stages use shorter intervals. Any value outside 0 to 2 keeps the previous
        // intervals, initially 1.5 s and 2.3 s.
        switch (PlayerPrefs.GetInt("Stage"))
        {
            case 0:
                itenAndEnemyCreateTimeMax = 1.2f;
                itenAndEnemyCreateTimeMax2 = 2.0f;
                break;
            case 1:
                itenAndEnemyCreateTimeMax = 1.0f; ;
                itenAndEnemyCreateTimeMax2 = 1.9f;
                break;
            case 2:
                itenAndEnemyCreateTimeMax = 0.9f;
                itenAndEnemyCreateTimeMax2 = 1.7f;
                break;
        }
    }
    private void Update()
    {
        // Escape toggles the exit button even after game over, because this check sits outside the
        // gameOver test.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (quit == false)
            {
                exitButton.gameObject.SetActive(true);
                quit = true;
            }
            else
            {
                exitButton.gameObject.SetActive(false);
                quit = false;
            }
        }

        if (gameOver == false)
        {
            // Any flying fish or whale hit means a damaged sail. Then the timers and the shop only
            // move during a Space burst; otherwise they advance every frame on their own.
            if (PlayerPrefs.GetInt("FlyingFish(Clone)") + PlayerPrefs.GetInt("Whale(Clone)") > 0)
            {
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    createItemAndEnemy = true;

                }
            }
            else
            {
                itenAndEnemyCreateTimer += Time.deltaTime;
                itenAndEnemyCreateTimer2 += Time.deltaTime;
                if (gameOver == false)
                {
                    // The shop falls one world unit per second; MapShipController measures voyage
                    // progress from the gap between the shop and the player.
                    bodyShop.transform.position = new Vector3(bodyShop.transform.position.x, bodyShop.transform.position.y - Time.deltaTime);
                }
            }
            // A Space press starts a burst that lasts until spaceClickTimer exceeds 1 s, with Run
            // on and the timers and shop advanced. Further presses inside the burst don't extend
            // it, since the timer isn't reset. If the flag is still set after the sail counters
            // drop back to 0, this adds to the automatic advance, so the timers run at double
            // speed until the burst ends.
            if (createItemAndEnemy == true)
            {
                spaceClickTimer += Time.deltaTime;
                if (spaceClickTimer <= spaceClickTimeMax)
                {
                    playerAnimator.SetBool("Run", true);
                    itenAndEnemyCreateTimer += Time.deltaTime;
                    itenAndEnemyCreateTimer2 += Time.deltaTime;
                    if (gameOver == false)
                    {
                        bodyShop.transform.position = new Vector3(bodyShop.transform.position.x, bodyShop.transform.position.y - Time.deltaTime);
                    }
                }
                else
                {
                    playerAnimator.SetBool("Run", false);
                    spaceClickTimer = 0;
                    createItemAndEnemy = false;
                }
            }

            // Each timer resets to 0 rather than subtracting the interval, so each timer spawns at
            // most once per frame.
            if (itenAndEnemyCreateTimer >= itenAndEnemyCreateTimeMax)
            {
                itenAndEnemyCreateTimer = 0;
                CreateItemAndEnemy(ChoiceItemAndEnemy());
            }
            if (itenAndEnemyCreateTimer2 >= itenAndEnemyCreateTimeMax2)
            {
                itenAndEnemyCreateTimer2 = 0;
                CreateItemAndEnemy2(ChoiceItemAndEnemy());
            }


            // Collected counts are shown against a fixed target of 3, such as "2/3".
            oar_Text.text = PlayerPrefs.GetInt("Oar(Clone)").ToString() + "/3";
            sail_Text.text = PlayerPrefs.GetInt("Sail(Clone)").ToString() + "/3";
            shipHandle_Text.text = PlayerPrefs.GetInt("ShipHandle(Clone)").ToString() + "/3";
            window_Text.text = PlayerPrefs.GetInt("Window(Clone)").ToString() + "/3";

            ShipState();

            // The game ends only once both the oar (shark hits) and the sail (flying fish plus
            // whale hits) are damaged; one damaged part alone is not enough.
            if (oarState >= 1 && sailState >= 1)
            {
                GameOver();
            }
        }
    }
    /// <summary>
    /// Reports whether a Space burst is active, so other components can follow the same movement
    /// window.
    /// </summary>
    public bool OarGo()
    {
        return createItemAndEnemy;
    }
    /// <summary>
    /// Zeroes every collected and damage counter, returns to Stage 0, and sets MentalHp and Gold to
    /// 100; setting the Save flag is left to the caller.
    /// </summary>
    private void SetData()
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
        PlayerPrefs.SetInt("Gold", 100);
    }
    public void GoLobby()
    {
        SceneManager.LoadScene("Lobby");
    }
    /// <summary>
    /// Performs the same reset as OnApplicationQuit explicitly before Application.Quit.
    /// </summary>
    public void ExitClickButton()
    {
        PlayerPrefs.SetInt("Save", 0);
        SetData();
        Application.Quit();
    }

    /// <summary>
    /// Stops steering through the player's PlayerController, shows the end UI and clears Save.
    /// Counters stay as they are until the next OnEnable or Start runs SetData.
    /// </summary>
    public void GameOver()
    {
        shipPlayer.gameObject.GetComponent<PlayerController>().SetPlay(false);
        gameOverText.gameObject.SetActive(true);
        resetButton.gameObject.SetActive(true);
        exitButton.gameObject.SetActive(true);
        PlayerPrefs.SetInt("Save", 0);
        gameOver = true;
    }
    /// <summary>
    /// Only hides the end UI and resumes Update. PlayerPrefs counters and the player's play flag
    /// are left unchanged; PlayerController.OnEnable restores the flag.
    /// </summary>
    public void Reset()
    {
        gameOverText.gameObject.SetActive(false);
        resetButton.gameObject.SetActive(false);
        exitButton.gameObject.SetActive(false);
        gameOver = false;
    }
    /// <summary>
    /// Repairs the ship by zeroing every damage counter and local state while keeping collected
    /// parts, Kit, Stage, MentalHp and Gold. The next ShipState call then shows all parts intact.
    /// </summary>
    public void UseKit()
    {
        oarState = 0;
        sailState = 0;
        shipHandleState = 0;
        mainBodyState = 0;
        windowState = 0;

        PlayerPrefs.SetInt("FlyingFish(Clone)", 0);
        PlayerPrefs.SetInt("Ghost(Clone)", 0);
        PlayerPrefs.SetInt("Mermaid(Clone)", 0);
        PlayerPrefs.SetInt("Shark(Clone)", 0);
        PlayerPrefs.SetInt("Whale(Clone)", 0);

        PlayerPrefs.SetInt("Rack1(Clone)", 0);
        PlayerPrefs.SetInt("Rack2(Clone)", 0);
    }
    private void ShipState()
    {
        // Oar damage comes from shark hits, sail from flying fish plus whale, and handle from
        // mermaid; the body and the windows share the Rack1 plus Rack2 sum.
        oarState = PlayerPrefs.GetInt("Shark(Clone)");
        sailState = PlayerPrefs.GetInt("FlyingFish(Clone)") + PlayerPrefs.GetInt("Whale(Clone)");
        shipHandleState = PlayerPrefs.GetInt("Mermaid(Clone)");
        mainBodyState = PlayerPrefs.GetInt("Rack1(Clone)") + PlayerPrefs.GetInt("Rack2(Clone)");
        windowState = PlayerPrefs.GetInt("Rack1(Clone)") + PlayerPrefs.GetInt("Rack2(Clone)");

        if (oarState == 0)
        {
            oar_Img.gameObject.SetActive(true);
            oar_Damage.gameObject.SetActive(false);
        }
        else
        {
            oar_Img.gameObject.SetActive(false);
            oar_Damage.gameObject.SetActive(true);
        }

        if (sailState == 0)
        {
            sail_Img.gameObject.SetActive(true);
            sail_Damage.gameObject.SetActive(false);
        }
        else
        {
            sail_Img.gameObject.SetActive(false);
            sail_Damage.gameObject.SetActive(true);
        }

        if (shipHandleState == 0)
        {
            shipHandle_Img.gameObject.SetActive(true);
            shipHandle_Damage.gameObject.SetActive(false);
        }
        else
        {
            shipHandle_Img.gameObject.SetActive(false);
            shipHandle_Damage.gameObject.SetActive(true);
        }

        if (mainBodyState == 0)
        {
            mainBody_Img.gameObject.SetActive(true);
            mainBody_Damage.gameObject.SetActive(false);
        }
        else
        {
            mainBody_Img.gameObject.SetActive(false);
            mainBody_Damage.gameObject.SetActive(true);
        }

        // Each branch switches only its own window, and only a return to 0 restores all three. At
        // 2, window 1 stays damaged only if the count passed through 1 in an earlier frame; any
        // count of 3 or more damages window 3.
        if (windowState == 0)
        {
            window1_Img.gameObject.SetActive(true);
            window2_Img.gameObject.SetActive(true);
            window3_Img.gameObject.SetActive(true);
            window1_Damage.gameObject.SetActive(false);
            window2_Damage.gameObject.SetActive(false);
            window3_Damage.gameObject.SetActive(false);
        }
        else if (windowState == 1)
        {
            window1_Img.gameObject.SetActive(false);
            window1_Damage.gameObject.SetActive(true);
        }
        else if (windowState == 2)
        {
            window2_Img.gameObject.SetActive(false);
            window2_Damage.gameObject.SetActive(true);
        }
        else
        {
            window3_Img.gameObject.SetActive(false);
            window3_Damage.gameObject.SetActive(true);
        }
    }
}
