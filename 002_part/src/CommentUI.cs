/*
 * Button handlers for a panel: comment and advice pass straight to JALDELIX, while close hides the
 * panel by c_name, then destroys its object.
 */
using UnityEngine;

public class CommentUI : MonoBehaviour {

	public const string c_name = "CommentUI";
	
	public void OnClickComment() {
		JALDELIX.jumpToGP();
    }

    public void OnClickAdvice() {
        JALDELIX.showComplaintDialog();
    }

    public void OnClickClose() {
        UIManager.Instance.HidePanel(c_name, true);
        if (gameObject) {
			GameObject.Destroy (gameObject);
		}
    }
}
