/*
 * At startup, stretches a transform's x scale in a straight line with the screen's aspect ratio.
 */
using UnityEngine;

public class UIAutofit : MonoBehaviour {
	public Transform trans;
	[Header("x是scale=Ax+b")]
	public float constantA=1.8f;
	public float constantB=-0.0125f;

	private void Awake(){
		if (!trans) {
			trans=transform;
		}
		// Example: 1080x1920 gives 0.5625*1.8-0.0125 = 1.0.
		float scale=((float)Screen.width/Screen.height)*constantA+constantB;
		trans.localScale=new Vector3(scale,trans.localScale.y,trans.localScale.z);
	}
}
