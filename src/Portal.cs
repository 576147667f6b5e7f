/*
 * Loops a five-frame sprite animation whose frame names are the GameObject's name plus _1 to _5,
 * showing each frame for animDelay seconds, which is 0.35 s per cycle by default.
 */
using UnityEngine;
using System.Collections;

public class Portal : MonoBehaviour {
	private string NameOfGameObject;
	public float animDelay = 0.07f;
	// Use this for initialization
	void Start () {
		NameOfGameObject = gameObject.name;
		StartCoroutine("SpriteAnimation");
	}
	
	// Update is called once per frame
	void Update () {
	}
	public IEnumerator SpriteAnimation() {	//making sprite animation		
		gameObject.GetComponent<UISprite>().spriteName = NameOfGameObject + "_1";		
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = NameOfGameObject + "_2";	
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = NameOfGameObject + "_3";	
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = NameOfGameObject + "_4";	
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = NameOfGameObject + "_5";		
		yield return new WaitForSeconds(animDelay);
		// Restarting by name repeats the cycle for as long as the object stays active.
		StartCoroutine("SpriteAnimation");			
	}
}
