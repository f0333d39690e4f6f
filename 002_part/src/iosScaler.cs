/*
 * Empty component whose Start method does nothing.
 */
using UnityEngine.UI;
using UnityEngine;

public class iosScaler : MonoBehaviour {
   void Start () {
   }
}
