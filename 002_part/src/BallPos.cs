/*
 * Controls the pile of knives: InitBall fills a static stack with knife instances stacked
 * downward, and each mouse click while GameManager allows firing pops the top knife, enables its
 * MoveUp, and slides the pile up. RestoreKnife pushes a new knife back on top and slides the pile
 * down. All pile slides go into one DOTween sequence that is created in Start and kept alive. The
 * remaining count text is refreshed after every change.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class BallPos : MonoBehaviour {

	//这个控件是刀堆的控件
	//控制刀从刀堆射出去砍在树上
    
	public tipImg tipImg;

    public static BallPos Instance { get; private set; }

    public GameObject knife;

    public Transform center;

    /// <summary>
    /// Shared through the class rather than the instance, and null until InitBall runs, so InitBall
    /// has to run before the first Fire.
    /// </summary>
    public static Stack<GameObject> balls;
    private int ballNum;
    public Text numText;

    private GameObject fireBall;

    private Sequence sequence;

	private string ballName;

	private GameObject knifePrefab;

    void Awake()
    {
        
        Instance = this;

    }

    // Use this for initialization
    void Start () {
        sequence = DOTween.Sequence();
        // Auto-kill is off so the sequence object outlives its first completion and later Insert
        // calls still have a sequence to add to.
        sequence.SetAutoKill(false);
    }
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0) && GameManager.Instance.canFire) 
		{
			Fire ();
		}
	}

    private void Fire()
    {
        if (balls.Count > 0)
        {
            // The top of the stack is the last knife pushed, which InitBall places at local y 0.
            fireBall = balls.Pop();
            MoveUp moveUp = fireBall.GetComponent<MoveUp>();
            if (moveUp)
            {
                moveUp.enabled = true;
            }
            // Every shot lifts the pile by 1.98 units over 0.4 seconds; the tween is inserted at
            // time zero of the kept sequence.
            sequence.Insert(0, transform.DOBlendableLocalMoveBy(new Vector3(0, 1.98f, 0), 0.4f));
            numText.text = LanguageManager.GetString("剩余") + "：" + balls.Count;
        }
    }

    public void InitBall()
    {
        this.tipImg.Init();
        GameManager.Instance.isWin = true;
        FailUI.reviveTime = 0;  //重置游戏次数
        balls = new Stack<GameObject>();
        ballNum = CenterRotate.ballNum;
		// The prefab index is the knife ID's offset from DataManagerKnife.getIDStart, so an ID two
		// above the start loads KnifePrefabs/Knife2.
		knifePrefab = Resources.Load ("KnifePrefabs/Knife" + (DataManager.curKnifeID - DataManagerKnife.getIDStart())) as GameObject;
		int level = DataManager.getLevel(DataManager.curKnifeID);
		for (int i = 0; i < ballNum; i++)
		{
			// Knives are created from the bottom up. With ballNum 3, i = 0 gives ball3 at y -16, i
			// = 1 gives ball2 at y -8, and i = 2 gives ball1 at y 0, which is pushed last and
			// fired first.
			ballName = "ball" + (ballNum - i);
			GameObject ball = Instantiate(knifePrefab);	
			ball.name = ballName;
			ball.transform.SetParent(transform, false);
			ball.transform.localPosition = new Vector3(0, (-8) * (ballNum - i - 1), 0);
			Vector3 scale = ball.transform.localScale;
			// Width shrinks by a factor of 0.9 per level above 1; level 3 gives 0.81 times the
			// prefab width.
			scale.x *= Mathf.Pow(0.9f,level - 1);
			ball.transform.localScale = scale;
			balls.Push(ball);
		}
        numText.text = LanguageManager.GetString("剩余") + ": " + balls.Count;
        GameManager.Instance.isGame = true;
    }

    public void RestoreKnife()
    {   
		GameObject ball = Instantiate(knifePrefab);
		// The width here comes from DataManager.GetScaleProportion, not from the level formula
		// used in InitBall.
		Vector3 scale = new Vector3 (DataManager.GetScaleProportion (DataManager.curKnifeID), 1f, 1f);
		ball.transform.SetParent(transform, false);
		ball.transform.localRotation = Quaternion.identity;
		ball.transform.localScale = scale;
		// The slot is derived from how many knives are still stacked. With ballNum 5 and 2 left,
		// the new knife goes to y -8 × (5 − 2 − 1) = -16.
		ball.transform.localPosition = new Vector3(0, (-8) * (ballNum - balls.Count - 1), 0);

		balls.Push(ball);

        numText.text = LanguageManager.GetString("剩余") + ": " + balls.Count;

        // This slide undoes one firing lift: the same 1.98 units, but over 0.2 seconds.
        sequence.Insert(0, transform.DOBlendableLocalMoveBy(new Vector3(0, -1.98f, 0), 0.2f));
    }
}
