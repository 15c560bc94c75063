/*
 * Moves a spawned object along the player's current heading every frame and destroys it once it
 * passes below a marker. When it touches the player, it updates PlayerPrefs counters and mental HP
 * according to its tag and object name. Start caches the object's name and the player and game
 * controller references that Update and the collision handler both rely on. Update also reads the
 * same PlayerPrefs counters the collisions write, so collected objects can boost, stall or finally
 * freeze the movement.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class ItemController : MonoBehaviour
{
    //충돌체가 삭제 될 y 좌표
    [SerializeField]
    private Transform enemyDeletePositionY;

    //아이템의 이름
    private string ItemName;

    //아이템의 속도
    private float speed = 0.1f;
    private bool play = true;

    //플레이어
    [SerializeField]
    private GameObject player;
    [SerializeField]
    private GameController gameContoller;
    private Animator playerAnimator;
    private float boosterTimeMax = 0.5f;
    private bool booster;
    private float boosterTimer;

    //상태
    private int oarState = 0;
    private int sailState = 0;

    //충돌
    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.gameObject.tag == "Player")
        {
            // The counter key is the object name cached in Start, so it includes the "(Clone)"
            // suffix of an instantiated prefab.
            if (this.transform.tag == "Item")
            {
                int getItem = PlayerPrefs.GetInt(ItemName);
                getItem++;
                PlayerPrefs.SetInt(ItemName, getItem);
            }
            // Unity defers Destroy until the end of the frame, so the tag and name checks below
            // still run.
            Destroy(gameObject);
            if (this.transform.tag == "Enemy")
            {
                int getItem = PlayerPrefs.GetInt(ItemName);
                getItem++;
                PlayerPrefs.SetInt(ItemName, getItem);
                Debug.Log(ItemName);
            }

            if (this.transform.name == "Mermaid(Clone)")
            {
                int mentalHp = PlayerPrefs.GetInt("MentalHp");
                mentalHp = mentalHp + 10;
                PlayerPrefs.SetInt("MentalHp", mentalHp);
            }
            if (this.transform.name == "Ghost(Clone)")
            {
                int mentalHp = PlayerPrefs.GetInt("MentalHp");
                mentalHp = mentalHp - 15;
                PlayerPrefs.SetInt("MentalHp", mentalHp);
            }
            if (this.transform.name == "Rack1(Clone)" || this.transform.name == "Rack2(Clone)")
            {
                int mentalHp = PlayerPrefs.GetInt("MentalHp");
                mentalHp = mentalHp - 5;
                PlayerPrefs.SetInt("MentalHp", mentalHp);
            }

            if (this.transform.name == "Kit(Clone)")
            {
                gameContoller.UseKit();
            }
        }

    }
    private void Awake()
    {
            playerAnimator = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
    }
    // Start is called before the first frame update
    private void Start()
    {
            player = GameObject.FindGameObjectWithTag("Player");
        ItemName = gameObject.name;
            gameContoller = GameObject.FindGameObjectWithTag("GameController").gameObject.GetComponent<GameController>();
    }

    // Update is called once per frame
    private void Update()
    {
        if(play == true)
        {
            if (this.transform.position.y <= enemyDeletePositionY.position.y)
            {
                Destroy(gameObject);
            }
            // The object moves opposite the player's facing. At z = 0°, sin is 0 and cos is 1, so
            // it drops by speed; at 90°, it moves right by speed with no vertical change.
            transform.position = new Vector3(transform.position.x + Mathf.Sin(player.transform.eulerAngles.z * Mathf.Deg2Rad) * speed, transform.position.y - Mathf.Cos(player.transform.eulerAngles.z * Mathf.Deg2Rad) * speed);

            if (Input.GetKeyDown(KeyCode.Space))
            {
                // A boost can start only while no Shark has been collected.
                if (PlayerPrefs.GetInt("Shark(Clone)") == 0)
                {
                    booster = true;
                }
            }
            // While OarGo is true, speed returns to the base 0.1 and any pending boost is
            // cancelled.
            if (gameContoller.OarGo() == true)
            {
                speed = 0.1f;
                if (booster == true)
                {
                    booster = false;
                }
            }
            else
            {
                if (booster == true)
                {
                    playerAnimator.SetBool("Run", true);
                    boosterTimer += Time.deltaTime;
                    speed = 0.15f;

                    // A boost holds speed at 0.15 until 0.5 seconds of frame time have
                    // accumulated.
                    if (boosterTimer >= boosterTimeMax)
                    {
                        playerAnimator.SetBool("Run", false);
                        boosterTimer = 0;
                        booster = false;
                        speed = 0.1f;
                    }
                }
                // Any collected FlyingFish or Whale forces speed to 0, overriding a boost in the
                // same frame. Speed stays 0 until OarGo sets it back.
                if (PlayerPrefs.GetInt("FlyingFish(Clone)") + PlayerPrefs.GetInt("Whale(Clone)") > 0)
                {
                    speed = 0;

                }
            }
            oarState = PlayerPrefs.GetInt("Shark(Clone)");
            sailState = PlayerPrefs.GetInt("FlyingFish(Clone)") + PlayerPrefs.GetInt("Whale(Clone)");

            // Once both counters reach 1, play becomes false, and Update stops moving or deleting
            // this object.
            if (oarState >= 1 && sailState >= 1)
            {
                play = false;
            }


        }
    }
}
