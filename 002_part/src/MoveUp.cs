/*
 * The thrown knife. Enabled when fired, it leaves the pile and flies up to the log's edge. There it
 * sticks: it joins CenterRotate.balls under the log's centre, so it turns with the log, plays the hit
 * clip and shakes the log; the last knife of the level wins the round. A knife that meets a knife
 * already stuck there loses the round instead: it stays on the log spinning (canRotate) until a revive
 * removes it. The engine has no physics here, so the knife does its own geometry.
 */
using UnityEngine;

public class MoveUp : MonoBehaviour {

    //失败后，失败的飞刀是否旋转
    public static bool canRotate = false;

    public float speed = 30f;
    //飞刀碰到树干的位置，与CenterRotate生成小球的位置一致
    public Vector3 hitPoint = new Vector3(0, -1.569f, 0);
    //缩放为1时飞刀的宽度，用于判断两把飞刀是否相碰
    public float bladeWidth = 1.2f;

    private bool stuck;
    private bool lost;
    // The knife thrown last: the round is won when it sticks and the pile is empty.
    private static MoveUp lastThrown;

    void OnEnable()
    {
        lastThrown = this;
        transform.SetParent(null, true);
    }

    void Update()
    {
        if (stuck)
        {
            if (lost && canRotate)
            {
                transform.Rotate(Vector3.forward, 720 * Time.deltaTime);
            }
            return;
        }
        Vector3 pos = transform.position + Vector3.up * speed * Time.deltaTime;
        if (pos.y < hitPoint.y)
        {
            transform.position = pos;
            return;
        }
        transform.position = new Vector3(hitPoint.x, hitPoint.y, pos.z);
        Hit();
    }

    void Hit()
    {
        stuck = true;
        for (int i = 0; i < CenterRotate.balls.Count; i++)
        {
            Transform other = CenterRotate.balls[i];
            float minDistance = (other.lossyScale.x + transform.lossyScale.x) * 0.5f * bladeWidth;
            if (Vector3.Distance(other.position, transform.position) < minDistance)
            {
                lost = true;
            }
        }
        transform.SetParent(CenterRotate.Instance.centerTransform, true);
        CenterRotate.balls.Add(transform);
        if (lost)
        {
            Lose();
            return;
        }
        AudioManager.Instance.PlayHitClip();
        CenterRotate.Instance.Shake();
        if (BallPos.balls.Count == 0 && lastThrown == this && GameManager.Instance.isWin)
        {
            Win();
        }
    }

    void Win()
    {
        GameManager.Instance.canFire = false;
        GameManager.Instance.isGame = false;
        UPlayerUtils.Save("continuesWinTime", UPlayerUtils.GetInt("continuesWinTime", 0) + 1);
        UPlayerUtils.Save("continuesFailTime", 0);
        int level = DataManager.GetGameLevel();
        if (DataManager.GetMaxLevel() <= level)
        {
            DataManager.SetMaxLevel(level + 1);
        }
        GameManager.Instance.canLoadNextLevel = true;
    }

    void Lose()
    {
        GameManager.Instance.isWin = false;
        GameManager.Instance.canFire = false;
        GameManager.Instance.isGame = false;
        CenterRotate.canRotate = false;
        canRotate = true;
        AudioManager.Instance.PlayLoseClip();
        int failTime = UPlayerUtils.GetInt("continuesFailTime", 0) + 1;
        UPlayerUtils.Save("continuesFailTime", failTime);
        UPlayerUtils.Save("continuesWinTime", 0);
        if (failTime >= GameManager.Instance.failPushTime && !DataManagerKnife.isAllBuy())
        {
            UIManager.Instance.ShowPanel(PushUI.c_name, 0);
        }
        else
        {
            UIManager.Instance.ShowPanel(FailUI.c_name, 0);
        }
    }
}
