/*
 * Keeps a toggle, its on and off images and GameManager's mute flag in step. The toggle is on when
 * sound is not muted.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToogleSwitch : MonoBehaviour {
    public GameObject isOnImg;
    public GameObject isOffImg;
    Toggle toggle;
    void Start () {
        toggle = GetComponent<Toggle>();
        toggle.isOn = !GameManager.Instance.isMute;
        // Shows the right image for the loaded state at startup.
        OnValueChange ();
    }

    public void OnValueChange () {
        isOnImg.SetActive(toggle.isOn);
        isOffImg.SetActive(!toggle.isOn);
        GameManager.Instance.isMute = !toggle.isOn;
    }
}
