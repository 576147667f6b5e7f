using UnityEngine;
using System.Collections;

/// <summary>
/// The player is alive from GameManager.GameStart until a monster reaches it; GameManager spawns
/// waves only while bGameState holds.
/// </summary>
public class CollisionPlayer : MonoBehaviour {
	public bool bGameState = false;

	void OnCollisionEnter2D(Collision2D coll) {
		bGameState = false;
	}
}
