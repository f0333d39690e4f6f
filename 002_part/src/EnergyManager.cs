/*
 * Declares an empty class with no members or behavior.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EnergyManager {
}
