/*
 * Serializable per-level settings that CenterRotate reads to spawn balls and to drive rotation
 * speed, direction and their switching periods.
 */
using System;
using UnityEngine;

[Serializable]
public class Level {

    public int ID;

    public int zone;

    public int originBall;

    public int readyBall;

    public bool isEven;

    public int maxAngle;

    public int minAngle;

    public int clockWise;

    public int speed;
    public bool changeSpeed;
    public int minSpeed;
    public float speedTimer;
    public float clockWiseTimer;


}
