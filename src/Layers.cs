/*
 * Holds the layer index for UI objects, 5, as a shared value.
 */
using UnityEngine;

public class Layers
{
	public static readonly int UI = 5;
}
