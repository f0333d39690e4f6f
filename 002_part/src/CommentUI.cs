using UnityEngine;

public class CommentUI : MonoBehaviour {

	public const string c_name = "CommentUI";
	
	public void OnClickComment() {
		GMGSDK.jumpToGP();
    }

    public void OnClickAdvice() {
        GMGSDK.showComplaintDialog();
    }

    public void OnClickClose() {
        UIManager.Instance.HidePanel(c_name, true);
        if (gameObject) {
			GameObject.Destroy (gameObject);
		}
    }
}
