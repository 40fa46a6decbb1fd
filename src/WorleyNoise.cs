using UnityEngine;

/// <summary>
/// Cellular noise for the sea: the distance to the nearest of one feature point a unit cell, kept
/// between 0 and 1. Each point sits at a spot taken from a hash of its cell and drifts with time.
/// </summary>
public class WorleyNoise : MonoBehaviour
{
	public float Sample(float x, float y) {
		int cx = Mathf.FloorToInt (x), cy = Mathf.FloorToInt (y);
		float nearest = 1;
		for (int i = cx - 1; i <= cx + 1; i++) {
			for (int j = cy - 1; j <= cy + 1; j++) {
				uint hash = (uint)(i * 73856093 ^ j * 19349663) * 2654435761u;
				// Two phases from the hash circle the point inside its cell as time goes by.
				float px = i + 0.5f + 0.5f * Mathf.Sin ((hash & 0xffff) / 10430f + Time.time * 0.5f);
				float py = j + 0.5f + 0.5f * Mathf.Cos ((hash >> 16) / 10430f + Time.time * 0.5f);
				nearest = Mathf.Min (nearest, Mathf.Sqrt ((px - x) * (px - x) + (py - y) * (py - y)));
			}
		}
		return nearest;
	}
}
