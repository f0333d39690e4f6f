/*
 * The friends' leaderboard panel (UIPrefabs/RankUI). Init drops the rows of an earlier call and
 * copies the FBUser row template once per user, ranked by score from the highest.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RankUI : MonoBehaviour
{
    public const string c_name = "RankUI";

    public static RankUI Instance { get; private set; }

    // An inactive row; copies go under content.
    public FBUser rowTemplate;
    public Transform content;

    private void Awake()
    {
        Instance = this;
    }

    public void Init(List<ThirdUser> list, ThirdUser curUser)
    {
        UIManager.Instance.ClearChildren(content.gameObject);
        // OrderByDescending keeps the list's order among equal scores.
        List<ThirdUser> sorted = list.OrderByDescending(u => u.score).ToList();
        for (int i = 0; i < sorted.Count; i++)
        {
            FBUser row = Instantiate(rowTemplate, content);
            row.gameObject.SetActive(true);
            row.Init(sorted[i], i + 1);
        }
    }

    public void OnClickClose()
    {
        UIManager.Instance.HidePanel(c_name);
    }
}
