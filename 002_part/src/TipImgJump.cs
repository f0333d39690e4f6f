/*
 * Each time the object is enabled, it shows the tip, waits one second, fades it out over 1.5
 * seconds and hides itself.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TipImgJump : MonoBehaviour {
    public Text text;
    public Image image;

    private void OnEnable () {
        // The colours are set again on every enable because the previous fade left both alphas at
        // zero.
        image.color = new Color32(107, 107, 107, 81);
        text.color = new Color32(50, 50, 50, 255);
        Invoke("Fade", 1);
    }

    void Fade () {
        text.DOFade(0, 1.5f);
        image.DOFade(0, 1.5f).OnComplete(() => gameObject.SetActive(false));
    }
}
