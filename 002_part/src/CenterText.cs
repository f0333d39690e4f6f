/*
 * Shows the saved current level number in this object's Text at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class CenterText : MonoBehaviour
{

    Text text;
    
    // Use this for initialization
    void Start()
    {
        text = GetComponent<Text>();
        text.text = DataManager.GetGameLevel().ToString();
    }


}
