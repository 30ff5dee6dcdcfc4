/*
 * One path point, with a position, rotation angles and a time length.
 */
using UnityEngine;

public class PathNode
{
	public Vector3 pos;
	public Vector3 angles;
	public float time_len;
}
