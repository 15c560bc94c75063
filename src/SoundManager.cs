using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    private AudioSource myAudio;
    public AudioClip soundExplosion;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        myAudio = gameObject.GetComponent<AudioSource>();
    }

    public void PlaySound()
    {
        myAudio.PlayOneShot(soundExplosion);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
