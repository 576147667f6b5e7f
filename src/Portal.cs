using UnityEngine;
using System.Collections;

public class Portal : MonoBehaviour {
	private string NamOfGameObject;
	public float animDelay = 0.07f;
	// Use this for initialization
	void Start () {
		// The object name is the sprite prefix, e.g. name_1 to name_5.
		NamOfGameObject = gameObject.name;
		StartCoroutine("SpriteAnimation");
	}
	
	// Update is called once per frame
	void Update () {
	}
	public IEnumerator SpriteAnimation() {	//making sprite animation		
		gameObject.GetComponent<UISprite>().spriteName = NamOfGameObject + "_1";		
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = NamOfGameObject + "_2";	
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = NamOfGameObject + "_3";	
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = NamOfGameObject + "_4";	
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = NamOfGameObject + "_5";		
		yield return new WaitForSeconds(animDelay);
		// Restarts itself to loop the five frames while the object is active.
		StartCoroutine("SpriteAnimation");			
	}
}
