using UnityEngine;
using UnityEngine.SceneManagement;

public class InitScene : MonoBehaviour {

	void Awake () {
        
        SceneManager.LoadScene("Start");
	}
}
