/*
 * Fires the player's bullet in the intro scene: it swaps the player sprite to its firing frame,
 * spawns a bullet at ShotPoint tagged "9", plays the shot sound, restores the normal sprite 0.13 s
 * later, then waits 0.03 s more.
 */
using UnityEngine;
using System.Collections;

public class IntroPlayer : MonoBehaviour {
    public GameObject Bullet; 
	public Transform ShotPoint;	
	public AudioClip ShotSound;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	public IEnumerator Shot () {	//shot the player's bullet
		GameObject.Find("player").GetComponent<UISprite>().spriteName = "player_sprite_fire";
		GameObject bullet = (GameObject)Instantiate(Bullet);
		bullet.transform.parent = ShotPoint.transform;
		bullet.transform.localPosition = new Vector3(0, 0, 0);
		bullet.transform.localScale = Vector3.one;
		bullet.tag = "9";
		audio.clip = ShotSound;
		audio.Play();
		
		yield return new WaitForSeconds(0.13f);
		
		GameObject.Find("player").GetComponent<UISprite>().spriteName = "player_sprite_normal";					
		yield return new WaitForSeconds(0.03f);
	}	

}
