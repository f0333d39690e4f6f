/*
 * Shows a short text tip that moves up 100 units from startPos over 1.5 seconds and then hides.
 * Callers use a static entry point that reaches the single registered instance.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

public class TipTool : MonoBehaviour {
    public Vector3 startPos;
    private static Text text;
    private static TipTool Instance { get; set; }

    private void Awake () {
        Instance = this;
        // The tip stays hidden until a message is shown.
        gameObject.SetActive(false);
        text = GetComponent<Text> ();
    }

    public static void ShowTip (string msg) {
        if (!Instance) {
            print("未找到tiptool实例!");
            // When no instance exists, the prefab is created under the object named Canvas. The
            // lines below rely on its Awake having set Instance and text.
            GameObject tip = Resources.Load ("UIPrefabs/tipText") as GameObject;
            Instantiate (tip, GameObject.Find ("Canvas").transform);
        }
        text.text = msg;
        Instance.TipAnim ();
    }

    private void TipAnim () {
        gameObject.SetActive (true);
        transform.localPosition = startPos;
        // Stopping any running tween first makes a repeated tip restart from startPos instead of
        // adding onto the move.
        transform.DOKill ();
        transform.DOBlendableLocalMoveBy (new Vector3 (0, 100, 0), 1.5f)
            .OnComplete (() => gameObject.SetActive (false));
    }
}
