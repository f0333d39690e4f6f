/*
 * Empty component: its Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopArea : MonoBehaviour {
    void Start () {
    }

    void Update () {
    }
}
