/*
 * Bundles camera field of view, position, angles and near/far clip distances.
 */
using UnityEngine;

public struct CameraParam
{
	public float fov;
	public Vector3 pos;
	public Vector3 angles;
	public float far_dist;
	public float near_dist;
}
