/*
 * Holds the pay loading panel that GameManager.BindingPayLoading opens beside the shop.
 */
using UnityEngine;

public class IOSPaymentManager : MonoBehaviour
{
    public static IOSPaymentManager instance;

    public GameObject payLoadingUI;

    void Awake()
    {
        instance = this;
    }
}
