using UnityEngine;

public class SoundCtrl : MonoBehaviour {

    public static SoundCtrl Instance;

    public AudioSource MenuMusic;
    public AudioSource GameMusic;
    public AudioSource ClickSound;

    public void MenuPlay()
    {
        if (MenuMusic && !MenuMusic.isPlaying)
        {
            MenuMusic.Play();
        }
    }

    public void MenuStop()
    {
        if (MenuMusic)
        {
            MenuMusic.Stop();
        }
    }

    public void GamePlay()
    {
        if (GameMusic && !GameMusic.isPlaying)
        {
            GameMusic.Play();
        }
    }

    public void GameStop()
    {
        if (GameMusic)
        {
            GameMusic.Stop();
        }
    }

    public void ClickPlay()
    {
        if (ClickSound)
        {
            ClickSound.Play();
        }
    }

    void Awake()
    {
        Instance = this;
    }
}
