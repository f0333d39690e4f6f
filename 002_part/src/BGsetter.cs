/*
 * At start, sets the sprite on whichever of a SpriteRenderer or an Image sits on this object to an
 * entry of sprites, indexed by GameManager.Instance.RandomBG.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGsetter : MonoBehaviour
{
    public Sprite[] sprites;

    void Start()
    {
        //2016.5.31 重构BG方式
        SpriteRenderer background = this.GetComponent<SpriteRenderer>();
        Image background2 = this.GetComponent<Image>();
        if (background)
            background.sprite = sprites[GameManager.Instance.RandomBG()];
        if (background2)
            background2.sprite = sprites[GameManager.Instance.RandomBG()];
    }
}
