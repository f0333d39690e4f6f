/*
 * Exit dialog: exit hands off to JALDELIX.ExitGame, and continue hides and destroys the panel.
 */
using UnityEngine;

public class ExitUI : MonoBehaviour {

    public const string c_name = "ExitUI";

    public void OnClickExit()
    {
        JALDELIX.ExitGame();
        Debug.Log("GMGSDK.ExitGame();");
    }

    public void OnClickContinue()
    {
        UIManager.Instance.HidePanel(c_name, true);
        Destroy(gameObject);
    }
}
