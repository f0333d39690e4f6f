/*
 * Shows a tip only on game level 1. From 1.5 seconds after Init, a left click fades out its image
 * and text.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class tipImg : MonoBehaviour {
    public Text text;
    public Image image;

    private bool canClick;
    public void Init () {
        gameObject.SetActive (true);
        if (DataManager.GetGameLevel () != 1) {
            gameObject.SetActive (false);
        }
        Invoke ("Change", 1.5f);
    }

    void Change () {
        canClick = true;
    }

    void Fade () {
        image.DOFade(0, 1.5f);
        text.DOFade(0, 1.5f);
    }

    // Update is called once per frame
    void Update () {
        // Update does not run while the object is inactive, so on other levels clicks never reach
        // Fade.
        if (canClick && Input.GetMouseButtonDown (0)) {
            Fade ();
        }
    }
}
