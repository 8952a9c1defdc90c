/*
 * Serializable rectangle of x and y limits, defaulting to plus or minus 20.
 */
using UnityEngine;

// Boundaryはぼっくす当たり判定っぽい形です
[System.Serializable]
public class Boundary
{
	public float xMin = -20;
	public float xMax = 20;
	public float yMin = -20;
	public float yMax = 20;
}
