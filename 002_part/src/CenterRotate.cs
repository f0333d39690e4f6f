/*
 * Spins a level's centre and checks for the win. Start picks the level's data and spawns the
 * initial balls on centerTransform. After that, each physics step rotates this object by the
 * level's speed and direction, and both can alternate within repeating periods. When GameManager
 * reports a win, every ball is flung outward, the saved level advances and the Finish scene loads.
 * Public static fields keep their values across scene loads, so Start and GenerateBall reset them
 * for each level.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class CenterRotate : MonoBehaviour {

    public static CenterRotate Instance { get; private set; }

    public static bool canRotate = true;

    public static List<Transform> balls = new List<Transform>();

    [Tooltip("胜利时，小球移动的距离")]
    public float distance = 30;

    public bool isStartScene = false;

    public static int ballNum;

    public int testBallNum;

    public static int speed;

    public int testSpeed;

    public GameObject ballPrefab;

    public Transform centerTransform;

    public Sprite[] BGsprites;

    public static int clockwise;

    private List<Level> levels = new List<Level>();

    private int currentLevelNum;

    private Level currentLevelInfo;

    private Vector3 direction;

    public static float clockWiseTimer;
    public static float clockWisePeriod;

    static int oldLevel;

    private float speedTimer;
    private float speedPeriod;
    private int speedAccelrate;


    private int maxAngle;
    private int minAngle;

    public DOTweenAnimation shakeTween;

    private void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start () {
        // Reset here because the static flag would otherwise keep its value from the previous
        // scene.
        CenterRotate.canRotate = true;
        GameManager.Instance.canLoadNextLevel = false;
        levels = LevelDataManager.Instance.GetLevels();
        clockWiseTimer = 0;
        speedTimer = 0;
        RandomBG();
        if (!isStartScene)
        {
            InitLevel();
        }
	}
    void FixedUpdate()
    {
        if (isStartScene)
        {
            return;
        }
        if (canRotate)
        {
            // Speed cycle, e.g. with speedPeriod 4: the first 2 s use the base speed plus 10 per
            // speedAccelrate, the next 2 s use minSpeed, then the timer restarts.
            if (!isStartScene&&currentLevelInfo.changeSpeed)
            {
                speedTimer+=Time.deltaTime;
                if (speedTimer>speedPeriod)
                {
                    speedTimer = 0;
                }
                else if (speedTimer > speedPeriod*0.5f)
                {
                    speed = currentLevelInfo.minSpeed;
                }
                else
                {
                    speed = currentLevelInfo.speed + 10*speedAccelrate;
                }
            }
            // A value of 0 turns by a negative angle and 1 by a positive one; any other value
            // turns negative for the first half of clockWisePeriod and positive for the second.
            if (clockwise == 0)
            {
                transform.Rotate(Vector3.forward, -speed * Time.deltaTime);
            }
            else if (clockwise == 1)
            {
                transform.Rotate(Vector3.forward, speed * Time.deltaTime);

            }
            else
            {
                clockWiseTimer += Time.deltaTime;
                if (clockWiseTimer > clockWisePeriod)
                {
                    clockWiseTimer = 0;
                }
                else if (clockWiseTimer > clockWisePeriod*0.5f)
                {
                    transform.Rotate(Vector3.forward, speed * Time.deltaTime);
                }
                else
                {
                    transform.Rotate(Vector3.forward, -speed * Time.deltaTime);
                }
            }
        }

        if (GameManager.Instance.canLoadNextLevel && GameManager.Instance.isWin)
        {
            if (GameManager.Instance.testMode)
            {
                Application.LoadLevel(Application.loadedLevel); return;
            }
            // Cleared at once so the win sequence is built only once, not on every physics step.
            GameManager.Instance.canLoadNextLevel = false;

            var seq = DOTween.Sequence();

            print("Start vectory anim.....");
            for (int i = 0; i < balls.Count; i++)
            {
                // Every ball moves outward from the centre by distance, all starting together and
                // taking 0.5 s.
                direction = (balls[i].position - transform.position).normalized;
                seq.Insert(0, balls[i].DOBlendableMoveBy(direction * distance, 0.5f));
            }
            seq.OnComplete(() =>
            {
                print("complete");
                DataManager.SetCurrentLevel(++currentLevelNum);
                SceneManager.LoadScene("Finish");
            });

            AudioManager.Instance.PlayWinClip();

            Camera.main.backgroundColor = Color.green;

        }
    }
    /// <param name="degree">小球组之间的间隔</param>
    /// <param name="isEven">是否均匀分配小球</param>
    private void GenerateBall(int originBall, int degree,bool isEven)
    {
        // Copies the level into the shared statics, then spawns originBall balls at one fixed
        // spot; after each ball is parented, centerTransform turns, so the next ball lands at a
        // new angle on it.
        balls.Clear();
        speed = currentLevelInfo.speed + 10*speedAccelrate;
        ballNum = currentLevelInfo.readyBall;
        clockwise = currentLevelInfo.clockWise;
        speedPeriod = currentLevelInfo.speedTimer;
        clockWisePeriod = currentLevelInfo.clockWiseTimer;
        minAngle = currentLevelInfo.minAngle;
        maxAngle = currentLevelInfo.maxAngle;
        for (int i = 0; i < originBall; i++)
        {
            GameObject ball = Instantiate(ballPrefab, new Vector3(0,-1.569f,0), Quaternion.identity);
            balls.Add(ball.transform);
            ball.transform.localScale = Vector3.one*0.25f;
            Destroy(ball.GetComponent<Rigidbody2D>());
            // worldPositionStays true keeps the spawn point, so each ball's angle comes from the
            // turns made before it.
            ball.transform.SetParent(centerTransform, true);
            if (isEven)
            {
                if (originBall == 0)
                {
                    return;
                }
                // Even spacing, e.g. zone 360 with 4 balls turns 90 degrees per ball.
                centerTransform.Rotate(new Vector3(0, 0, (float)degree / originBall));
            }
            else
            {
                // By operator precedence this is currentLevelNum - ((speedAccelrate * 50) % 15) ==
                // 15. With speedAccelrate 0 it holds only at level 15, where the turn is 21 if the
                // random angle exceeds 20, otherwise 18.
                if (currentLevelNum - speedAccelrate * 50 % 15 == 15)
                {
                    int angle = UnityEngine.Random.Range(minAngle, maxAngle) > 20 ? 21 : 18;
                    centerTransform.Rotate(new Vector3(0, 0, angle));
                }
                else
                {
                    // The integer Random.Range excludes its maximum, so turns run from 20 to
                    // maxAngle - 1.
                    centerTransform.Rotate(new Vector3(0, 0, UnityEngine.Random.Range(20, maxAngle)));
                }
            }
        }
    }

    void RandomBG()
    {
        GetComponent<SpriteRenderer>().sprite = BGsprites[GameManager.Instance.RandomBG()];
    }

    private void InitLevel()
    {
        currentLevelNum = DataManager.GetGameLevel();
        // Levels above 50 reuse the table and speed up, e.g. level 120 uses levels[20] with
        // speedAccelrate 1, which adds 10 to the speed.
        if (currentLevelNum > 50)
        {
            currentLevelInfo = levels[currentLevelNum % 50];
            speedAccelrate = currentLevelNum / 50-1;
        }
        else
        {
            currentLevelInfo = levels[currentLevelNum];
            speedAccelrate = 0;
        }
        GenerateBall(currentLevelInfo.originBall, currentLevelInfo.zone,currentLevelInfo.isEven);
    }

    public void RestoreKnife()
    {
        // Drops the newest child and ball entry; FailUI.Revive calls this together with
        // BallPos.Instance.RestoreKnife.
        Destroy(transform.GetChild(transform.childCount - 1).gameObject);
        balls.RemoveAt(balls.Count - 1);
    }

    public void Shake()
    {
        shakeTween.DORestart();
    }
}
