using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    private AudioSource myAudio;
    public AudioClip soundExplosion;

    private void Awake()
    {
        // Only the first instance is stored; later copies are not reachable through instance.
        if (instance == null)
        {
            instance = this;
        }
        myAudio = gameObject.GetComponent<AudioSource>();
    }

    // Start is called before the first frame update
    void Start()
    {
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
