/*
 * Empty component; its Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class numPos : MonoBehaviour {
    void Start () {
    }

    void Update () {
    }
}
