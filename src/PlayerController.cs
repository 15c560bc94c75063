/*
 * Steers the ship by rotating it around z while the arrow or A/D keys are held, within a tilt
 * limit, and only while play is true; GameController clears that flag on game over. Each frame it
 * also caps MentalHp in PlayerPrefs at 100, fills the bar with MentalHp divided by 100, and calls
 * GameOver whenever the value is zero or below.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    private bool play = true;
    [SerializeField]
    private Image mentalHp;
    private float directionSpeed = 1f;
    private GameController gameController;
    [SerializeField]
    private GameObject explosion;

    public void SetPlay(bool play)
    {
        this.play = play;
    }
    //충돌
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
        }
    }
    // Start is called before the first frame update
    private void Start()
    {
        gameController = GameObject.FindGameObjectWithTag("GameController").gameObject.GetComponent<GameController>();
    }
    private void OnEnable()
    {

        play = true;
    }
    // Update is called once per frame
    private void Update()
    {
        if(play == true)
        {
        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
        {
            // rotation.z is the quaternion component, not an angle: 0.45 is sin(θ/2), so the tilt
            // stops near 53.5 degrees either way.
            if (transform.rotation.z <= 0.45f)
            {
                transform.Rotate(new Vector3(0, 0, 1), directionSpeed);
            }
        }
        }

        if(play == true)
        {
        if (Input.GetKey(KeyCode.RightArrow)|| Input.GetKey(KeyCode.D))
        {
            if (transform.rotation.z >= -0.45f)
            {
                transform.Rotate(new Vector3(0, 0, 1), -directionSpeed);
            }
        }
        }

        // After any mermaid hit is counted, turning drops to 0.5 degrees per frame; this script
        // never sets it back to 1.
        if (PlayerPrefs.GetInt("Mermaid(Clone)") > 0)
        {
            directionSpeed = 0.5f;
        }

        

        if (PlayerPrefs.GetInt("MentalHp") > 100)
        {
            PlayerPrefs.SetInt("MentalHp", 100);
        }

        mentalHp.fillAmount = PlayerPrefs.GetInt("MentalHp") / 100f;
        if(PlayerPrefs.GetInt("MentalHp") <= 0)
        {
            gameController.GameOver();
        }
    }
}
