using UnityEngine;
using GMGSDK;

public class ExitUI : MonoBehaviour {

    public const string c_name = "ExitUI";

    public void OnClickExit()
    {
        GMGSDK.GMGSDK.ExitGame();
        Debug.Log("GMGSDK.ExitGame();");
    }

    public void OnClickContinue()
    {
        UIManager.Instance.HidePanel(c_name, true);
        Destroy(gameObject);
    }
}
