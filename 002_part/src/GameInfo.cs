/*
 * Top bar showing energy, diamonds and the energy refill countdown. It re-renders whenever
 * DataManager notifies its listeners.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameInfo : MonoBehaviour
{

    public Text heartText;
    public Text diamText;
    public Text timeText;

    private GameManager gameManager;

    void Awake()
    {
        gameManager = GameManager.Instance;

        RefreshInfo();
        DataManager.AddListener(RefreshInfo);
    }

    public void OnClick()
    {
        // The shop cannot be opened during play.
        if (gameManager.isGame)
            return;

        UIManager.Instance.ShowPanel("ShopPanel", 0);
    }

    void RefreshInfo()
    {
        heartText.text = DataManager.EnergyCount.ToString();
        diamText.text = DataManager.GetDiamCount().ToString();
        if (gameManager.energyNotFull)
        {
            StartCoroutine("TimeCountDown");
        }
        else
        {
            timeText.text = LanguageManager.GetString("已满");
        }
    }

    IEnumerator TimeCountDown()
    {
        yield return new WaitForEndOfFrame();
        // Remaining time is the refill interval in seconds minus GameManager's elapsed timeSpan,
        // redrawn each second. E.g. 10 minutes with 125 s elapsed gives 475, shown as 07:55; above
        // 3600 s hours are added, so 5400 shows 01:30:00.
        while (gameManager.energyNotFull)
        {
            int totalSecond = gameManager.energyIntervalMinu * 60 - (int)gameManager.timeSpan.TotalSeconds;
            if (totalSecond > 3600)
            {
                timeText.text = string.Format("{0:D2}", totalSecond / 3600) + ":" + string.Format("{0:D2}", (totalSecond % 3600) / 60) + ":" + string.Format("{0:D2}", totalSecond % 60);
            }
            else
            {
                timeText.text = string.Format("{0:D2}", (totalSecond) / 60) + ":" + string.Format("{0:D2}", totalSecond % 60);
            }
            yield return new WaitForSeconds(1);
        }

        // Once energy is full the loop ends and the label switches to the full text.
        timeText.text = LanguageManager.GetString("已满");
    }
}
