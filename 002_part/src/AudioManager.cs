/*
 * Plays one-shot hit, win, lose and build clips through the object's AudioSource, and skips each
 * one while GameManager reports mute.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
    public AudioClip hitClip;
    public AudioClip winClip;
    public AudioClip loseClip;
    public AudioClip buildClip;
    private AudioSource audioSource;
    private static AudioManager instance;
    public static AudioManager Instance {
        get { return instance; }
    }

    private void Awake() {
        // Only the first instance becomes the shared one; later copies stay alive but Instance
        // never returns them.
        if (instance == null) {
            instance = this;
        }
    }

    void Start() {
        // The source is fetched in Start, so a play call made before this object's Start would
        // find it null.
        audioSource = GetComponent<AudioSource>();
    }


    public void PlayHitClip() {
        if(!GameManager.Instance.isMute)
            audioSource.PlayOneShot(hitClip);
    }

    public void PlayWinClip() {
        if (!GameManager.Instance.isMute)
            audioSource.PlayOneShot(winClip);
    }

    public void PlayLoseClip() {
        if (!GameManager.Instance.isMute)
            audioSource.PlayOneShot(loseClip);
    }

    public void PlayBuildClip() {
        if (!GameManager.Instance.isMute)
            audioSource.PlayOneShot(buildClip);
    }
}
