/*
 * Pairs a UI transform with the local position PromotionBtn moves it to when no promotion shows.
 */
using UnityEngine;

[System.Serializable]
public class PromotionUIItem
{
    public Transform rectTrans;
    // 出生点
    public Vector2 nonePos;
}
