using UnityEngine;
using UnityEngine.UI;

public class LevelText : MonoBehaviour {
	// Use this for initialization
	void Start () {
        GetComponent<Text>().text = DataManager.GetGameLevel().ToString();
	}
}
