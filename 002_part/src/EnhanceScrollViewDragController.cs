/*
 * The carousel's drag controller for world input. EnhanceScrollView only switches it off in
 * EnableDrag; with UGUI input, the drags on each item come through UDragEnhanceView instead.
 */
using UnityEngine;

public class EnhanceScrollViewDragController : MonoBehaviour
{
}
