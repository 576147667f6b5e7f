/*
 * Controls one monster: it creeps left with growing speed, is pushed back briefly when hit,
 * flashes and loses one hp per collision, and plays an explosion before being removed. Start
 * begins a looping frame animation named after the object's tag, except for king_slime, which
 * keeps its sprite and uses the big explosion. Each collision scores through GameManager and
 * starts ChangeColorMonster, which decides after the flash whether to explode. With bIntro set,
 * the monster neither moves nor scores, and its explosion ends by fading to white and loading the
 * play scene.
 */
using UnityEngine;
using System.Collections;

public class Monsters : MonoBehaviour {
	public float speedOfMonster;
	/// <summary>
	/// These are per-frame increments, not per-second ones: Update adds acc1 to the speed and acc2
	/// to acc1 on every frame.
	/// </summary>
	public float acc1 = 0.01f;
	public float acc2 = 0.015f;
	private bool bHit = false;
	public bool bIntro = false;	
	public GameObject sprIntroWhite;
	public int hp = 1;
	private string TagOfGameObject;
	public bool bLife = true;	
	public float speedOfFade = 1f;
	public float animDelay = 0.07f;
	public int aniCount = 1;
	
	// Use this for initialization
	void Start () {
		// Cached once; the sprite frame names and the king_slime checks all use it.
		TagOfGameObject = gameObject.tag;		
		if (TagOfGameObject != "king_slime")
			StartCoroutine("SpriteAnimation");
	}
	
	// Update is called once per frame
	void Update () {		
		if (bIntro == false){
			if (bHit && TagOfGameObject != "king_slime"){	//If king_slime hit, it's not move like other monsters
				// Knockback moves the monster right at 0.5 units per second. Invoke is scheduled
				// again on each frame of the hit, and the first call to fire clears bHit.
				transform.Translate(Vector2.right * 0.5f * Time.smoothDeltaTime);
				Invoke("TurnOffHit", 0.1f);
			}		
			else{
			// Example with speed 0 and the default accelerations: over three frames the speed
			// becomes 0.01, 0.035, then 0.075, so the approach speeds up with frame count, not
			// with elapsed time.
			speedOfMonster += acc1;
			acc1 += acc2;
			transform.Translate(-Vector2.right * speedOfMonster * Time.smoothDeltaTime);	
			}		
		}
	}	
	
	void TurnOffHit(){
		// Speed drops to 0 after the knockback, but acc1 keeps its grown value, so the monster
		// regains speed quickly.
		speedOfMonster = 0f;
		bHit = false;
	}	

	void OnCollisionEnter2D(Collision2D coll) {
		GameObject.Find("Camera").GetComponent<ExplosionSound>().SendMessage("PlayHitSound");
		bHit = true;
		StartCoroutine("ChangeColorMonster");
		// Scoring counts each hit, not each kill, so a monster with hp 3 gives 3 points.
		if (bIntro == false)
			ScoreCount();		
	}	
	
	public IEnumerator ExplosionSpriteAnimation () {	//make sprite animation after hit		
		gameObject.GetComponent<ExplosionSound>().SendMessage("PlayExplosionSound");
		gameObject.GetComponent<UISprite>().spriteName = "explosion1";		
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = "explosion2";	
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = "explosion3";	
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = "explosion4";	
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = "explosion5";	
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().alpha = 0;
		// With the default animDelay of 0.07 s, this invisible pause lasts 1.05 s before removal.
		yield return new WaitForSeconds(animDelay * 15f);
		if (bIntro == false)
			Destroy(gameObject);		
		else{
			gameObject.SetActive(false);
			// In the intro the object is hidden instead of destroyed, and Replay follows half a
			// second later.
			Invoke ("Replay", 0.5f);
		}
	}	
	
	public IEnumerator BigExplosionSpriteAnimation () {	//make sprite animation after hit		
		gameObject.GetComponent<ExplosionSound>().SendMessage("PlayExplosionSound");
		gameObject.GetComponent<UISprite>().spriteName = "big_explosion1";		
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = "big_explosion2";	
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = "big_explosion3";	
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = "big_explosion4";	
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = "big_explosion5";	
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().alpha = 0;
		yield return new WaitForSeconds(animDelay * 15f);
		gameObject.SetActive(false);
		if (bIntro == false)
			Destroy(gameObject);		
		else{
			gameObject.SetActive(false);
			Invoke ("Replay", 0.5f);
		}
	}	
	/// <summary>
	/// Plays frames _1 to _18, with frames 1, 2 and 8 held twice as long, so one cycle takes 21 ×
	/// animDelay, which is 1.47 s by default.
	/// </summary>
	public IEnumerator SpriteAnimation() {	//making sprite animation		
		gameObject.GetComponent<UISprite>().spriteName = TagOfGameObject + "_1";		
		yield return new WaitForSeconds(animDelay * 2f);
		gameObject.GetComponent<UISprite>().spriteName = TagOfGameObject + "_2";	
		yield return new WaitForSeconds(animDelay * 2f);
		gameObject.GetComponent<UISprite>().spriteName = TagOfGameObject + "_3";	
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = TagOfGameObject + "_4";	
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = TagOfGameObject + "_5";	
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = TagOfGameObject + "_6";	
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = TagOfGameObject + "_7";	
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = TagOfGameObject + "_8";	
		yield return new WaitForSeconds(animDelay * 2f);
		gameObject.GetComponent<UISprite>().spriteName = TagOfGameObject + "_9";	
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = TagOfGameObject + "_10";	
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = TagOfGameObject + "_11";	
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = TagOfGameObject + "_12";						
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = TagOfGameObject + "_13";						
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = TagOfGameObject + "_14";						
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = TagOfGameObject + "_15";						
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = TagOfGameObject + "_16";						
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = TagOfGameObject + "_17";						
		yield return new WaitForSeconds(animDelay);
		gameObject.GetComponent<UISprite>().spriteName = TagOfGameObject + "_18";		
		yield return new WaitForSeconds(animDelay);
		// Restarting by name is what lets StopCoroutine("SpriteAnimation") end the loop.
		StartCoroutine("SpriteAnimation");	
	}
	public IEnumerator ChangeColorMonster() {	//change the colors red and white after hit
		GetComponent<UIWidget>().color = Color.red;
		yield return new WaitForSeconds(0.03f);
		GetComponent<UIWidget>().color = Color.white;
		yield return new WaitForSeconds(0.01f);
		GetComponent<UIWidget>().color = Color.red;
		yield return new WaitForSeconds(0.03f);
		GetComponent<UIWidget>().color = Color.white;
		yield return new WaitForSeconds(0.01f);
		// hp drops only after the 0.08 s flash, and the collider stays on until then, so each hit
		// during the flash starts its own flash and takes its own hp.
		hp--;

		if (hp  <= 0){
			// Disabling the collider stops further hits, and therefore further points, during the
			// explosion.
			gameObject.collider2D.enabled = false;
			StopCoroutine("SpriteAnimation");		
			if (TagOfGameObject != "king_slime")
				StartCoroutine("ExplosionSpriteAnimation");
			else
				StartCoroutine("BigExplosionSpriteAnimation");
		}
	}
	
	private void ScoreCount(){
		GameObject.Find("GM").GetComponent<GameManager>().score ++;
		// Writes the new total to the label on the object named score.
		GameObject.Find("score").GetComponent<UILabel>().text = GameObject.Find("GM").GetComponent<GameManager>().score.ToString();
	}

	private void Replay(){
		Debug.Log ("Replay");
		// Fades sprIntroWhite to full opacity over speedOfFade seconds and loads the play scene
		// once that much time has passed.
		TweenAlpha.Begin(sprIntroWhite, speedOfFade, 1f);
		
		AdMobPlugin.HideBannerView();
		Invoke ("LoadPlayLevel", speedOfFade);
	}
	private void LoadPlayLevel(){
		Debug.Log ("LoadPlayLevel");
		// Restores normal time so that the loaded scene does not inherit an earlier timeScale
		// change.
		Time.timeScale = 1;		
		Application.LoadLevel("play");
	}
	
}
