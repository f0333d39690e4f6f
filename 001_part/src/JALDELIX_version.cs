/*
 * Holds a single integer constant, 13, that identifies this SDK layer's version.
 */
using UnityEngine;

public class JALDELIX_Version
{
	public const int version = 13;
}
