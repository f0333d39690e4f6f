/*
 * Startup step: initialise JALDELIX with its callbacks, install DataSuport for payments, then load
 * the Start scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InitScene : MonoBehaviour {

	void Awake () {
        JALDELIX.Init(new SDKCallbackImpl());
        USDKUtils.UPay.dataSupport = new DataSuport();
        SceneManager.LoadScene("Start");
	}
}
