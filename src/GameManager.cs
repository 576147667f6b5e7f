/*
 * Drives the wave schedule of the play scene and fires the player's shot. Start waits three
 * seconds and sets the level to 1. From then on, Update polls the player's game-state flag each
 * frame and, whenever no wave is running, calls MakeLv for the current level. MakeLv either starts
 * a timed break or sets a spawn quota and repeatedly invokes MakeMonster or MakeBigMonster, each
 * of which adds one to monsterNum. When monsterNum reaches the quota, Update cancels the repeats,
 * bumps the level and clears bMakingState so that the next frame starts the following wave; past
 * level 78, waves are drawn at random from levels 36 to 77.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {
	/// <summary>
	/// Prefabs for regular spawns; MakeMonster picks one uniformly at random, so the array needs at
	/// least one entry.
	/// </summary>
	public GameObject[] arrMonsters;
	/// <summary>
	/// Prefabs for the large spawns used by big-monster levels, picked the same way by
	/// MakeBigMonster and also needing at least one entry.
	/// </summary>
	public GameObject[] arrBigMonsters;
	/// <summary>
	/// Holds the most recently spawned monster and is overwritten on every spawn.
	/// </summary>
	public GameObject newMonster;	
	/// <summary>
	/// Current wave number; Update advances it when a quota is met, and TakeOffBreakTime advances
	/// it after a break.
	/// </summary>
	public int iLevel;	
	/// <summary>
	/// Monsters spawned in the current wave; Update resets it to 0 when the wave's quota is
	/// reached.
	/// </summary>
	public int monsterNum;
	/// <summary>
	/// Quota set by MakeLv; a break level leaves the previous value in place.
	/// </summary>
	public int targetMonsterNum;
	/// <summary>
	/// Spawn point in the Camera object's local space, shared by both spawn methods.
	/// </summary>
	private float posXofMonster = 380f;
	private float posYofMonster = 274f;
	/// <summary>
	/// Repeat intervals in seconds for InvokeRepeating; each higher-numbered field is shorter than
	/// the one before, so later waves spawn faster, while every big-monster wave uses
	/// speedOfCreation1.
	/// </summary>
	private float speedOfCreation1 = 1.2f;			
	private float speedOfCreation2 = 1.1f;			
	private float speedOfCreation3 = 0.7f;			
	private float speedOfCreation4 = 0.6f;			
	private float speedOfCreation5 = 0.4f;			
	private float speedOfCreation6 = 0.3f;			
	/// <summary>
	/// Delays before the first spawn of a wave: 0.7 s for regular waves and 1 s for big ones.
	/// </summary>
	private float iLevelInterval = 0.7f;			
	private float iLevelBigInterval = 1f;			
	/// <summary>
	/// True while a wave or a break is in progress; while it is set, Update starts no other wave.
	/// </summary>
	private bool bMakingState = false;				
    public GameObject Bullet;
	public Transform ShotPoint;	
	public AudioClip ShotSound;
	/// <summary>
	/// Copied every frame from the player's CollisionPlayer; spawns and new waves happen only while
	/// it is true.
	/// </summary>
	private bool bGameState;
	/// <summary>
	/// Incremented by Monsters.ScoreCount, which also shows it on the score label.
	/// </summary>
	public int score;
	
	void Start () {
		StartCoroutine("Wait");
	}
	
	void Update () {
		// Looked up by name every frame, so an object named player with a CollisionPlayer must
		// exist in the scene.
		bGameState = GameObject.Find("player").GetComponent<CollisionPlayer>().bGameState;		
		// Wave end, guarded by bMakingState. Example: level 1 spawns its fifth monster at 0.7 + 4
		// × 1.2 = 5.5 s; on the next frame the repeat is cancelled and iLevel becomes 2.
		if (monsterNum == targetMonsterNum && bMakingState){
			monsterNum = 0;			
			// Both names are cancelled because Update does not track which spawner the finished
			// wave used.
			CancelInvoke("MakeMonster");
			CancelInvoke("MakeBigMonster");
			iLevel++;
			bMakingState = false;
		}

		// MakeLv sets bMakingState at once, so this block runs once per wave rather than every
		// frame.
		if (bMakingState == false && bGameState){
			MakeLv(iLevel);				
			// Beyond level 78, MakeLv(iLevel) matches no case and only sets bMakingState, so the
			// wave actually comes from a random level. The integer Random.Range excludes its upper
			// bound, so rand runs from 36 to 77 and may land on a break level.
			if (iLevel > 78){
				int rand = Random.Range(36, 78);
				MakeLv(rand);
			}
		}
	}	
	/// <summary>
	/// Marks the game as running on the player's CollisionPlayer, which Update reads back each
	/// frame, and hides the ready GUI.
	/// </summary>
	private void GameStart(){
		GameObject.Find("player").GetComponent<CollisionPlayer>().bGameState = true;
		GameObject.Find("GUI_Ready").SetActive(false);
	}
	
	public IEnumerator Wait() {
		float wait_Time = 3f;
		yield return new WaitForSeconds(wait_Time);
		SetLv1();
	}	
	private void SetLv1(){
		iLevel = 1;	
	}
	/// <summary>
	/// Starts a break: bMakingState stays true for two seconds so that Update launches no wave,
	/// then TakeOffBreakTime moves to the next level.
	/// </summary>
	private void TakeBreakTime(){
		bMakingState = true;
		StartCoroutine("CoBreakWait");
	}
	public IEnumerator CoBreakWait() {
		float wait_Time = 2f;
		yield return new WaitForSeconds(wait_Time);
		TakeOffBreakTime();
	}	
	/// <summary>
	/// Steps past the break level itself; monsterNum is left as is because the break spawned
	/// nothing.
	/// </summary>
	private void TakeOffBreakTime(){
		iLevel++;			
		bMakingState = false;		
	}		
	/// <summary>
	/// The parameter hides the field of the same name, so a call with a random level does not
	/// change iLevel. Every call sets bMakingState first, so even a number with no matching case
	/// counts as a running wave.
	/// </summary>
	private void MakeLv(int iLevel){
		bMakingState = true;
		// Break levels: 19 fixed numbers, about one every four levels after level 15.
		if (iLevel == 4  || 
			iLevel == 9  || 
			iLevel == 15 || 
			iLevel == 20 || 
			iLevel == 24 || 
			iLevel == 28 || 
			iLevel == 32 || 
			iLevel == 35 || 
			iLevel == 39 || 
			iLevel == 43 || 
			iLevel == 47 || 
			iLevel == 51 || 
			iLevel == 55 || 
			iLevel == 59 || 
			iLevel == 63 || 
			iLevel == 67 || 
			iLevel == 71 || 
			iLevel == 75 || 
			iLevel == 78){
			TakeBreakTime();	//난이도 조절을 위한 쉬는시간
		}
		else if (iLevel == 1){
			targetMonsterNum = 5;
			// InvokeRepeating first calls MakeMonster after 0.7 s and then every 1.2 s, until
			// Update cancels it once monsterNum reaches 5.
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation1);
		}
		else if (iLevel == 2){
			targetMonsterNum = 5;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation2);
		}
		else if (iLevel == 3){
			targetMonsterNum = 1;
			// Big waves spawn through MakeBigMonster with a 1 s first delay; the quota grows from
			// 1 here to 6 by level 77.
			InvokeRepeating("MakeBigMonster", iLevelBigInterval, speedOfCreation1);
		}
		else if (iLevel == 5){
			targetMonsterNum = 5;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation2);
		}
		else if (iLevel == 6){
			targetMonsterNum = 5;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation3);
		}
		else if (iLevel == 7){
			targetMonsterNum = 2;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation4);
		}	
		else if (iLevel == 8){
			targetMonsterNum = 1;
			InvokeRepeating("MakeBigMonster", iLevelBigInterval, speedOfCreation1);
		}
		else if (iLevel == 10){
			targetMonsterNum = 4;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation2);
		}
		else if (iLevel == 11){
			targetMonsterNum = 2;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation3);
		}
		else if (iLevel == 12){
			targetMonsterNum = 4;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation4);
		}	
		else if (iLevel == 13){
			targetMonsterNum = 4;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation5);
		}	
		else if (iLevel == 14){
			targetMonsterNum = 2;
			InvokeRepeating("MakeBigMonster", iLevelBigInterval, speedOfCreation1);
		}
		else if (iLevel == 16){
			targetMonsterNum = 2;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation3);
		}
		else if (iLevel == 17){
			targetMonsterNum = 4;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation4);
		}	
		else if (iLevel == 18){
			targetMonsterNum = 10;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation5);
		}	
		else if (iLevel == 19){
			targetMonsterNum = 2;
			InvokeRepeating("MakeBigMonster", iLevelBigInterval, speedOfCreation1);
		}
		else if (iLevel == 21){
			targetMonsterNum = 6;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation4);
		}	
		else if (iLevel == 22){
			targetMonsterNum = 12;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation5);
		}	
		else if (iLevel == 23){
			targetMonsterNum = 2;
			InvokeRepeating("MakeBigMonster", iLevelBigInterval, speedOfCreation1);
		}
		else if (iLevel == 25){
			targetMonsterNum = 4;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation4);
		}	
		else if (iLevel == 26){
			targetMonsterNum = 16;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation5);
		}	
		else if (iLevel == 27){
			targetMonsterNum = 3;
			InvokeRepeating("MakeBigMonster", iLevelBigInterval, speedOfCreation1);
		}
		else if (iLevel == 29){
			targetMonsterNum = 2;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation4);
		}	
		else if (iLevel == 30){
			targetMonsterNum = 20;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation5);
		}	
		else if (iLevel == 31){
			targetMonsterNum = 3;
			InvokeRepeating("MakeBigMonster", iLevelBigInterval, speedOfCreation1);
		}	
		else if (iLevel == 33){
			targetMonsterNum = 24;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation5);
		}	
		else if (iLevel == 34){
			targetMonsterNum = 3;
			InvokeRepeating("MakeBigMonster", iLevelBigInterval, speedOfCreation1);
		}	
		else if (iLevel == 36){
			targetMonsterNum = 20;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation5);
		}	
		else if (iLevel == 37){
			targetMonsterNum = 6;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation6);
		}	
		else if (iLevel == 38){
			targetMonsterNum = 3;
			InvokeRepeating("MakeBigMonster", iLevelBigInterval, speedOfCreation1);
		}	
		else if (iLevel == 40){
			targetMonsterNum = 18;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation5);
		}	
		else if (iLevel == 41){
			targetMonsterNum = 10;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation6);
		}	
		else if (iLevel == 42){
			targetMonsterNum = 4;
			InvokeRepeating("MakeBigMonster", iLevelBigInterval, speedOfCreation1);
		}	
		else if (iLevel == 44){
			targetMonsterNum = 16;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation5);
		}	
		else if (iLevel == 45){
			targetMonsterNum = 14;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation6);
		}	
		else if (iLevel == 46){
			targetMonsterNum = 4;
			InvokeRepeating("MakeBigMonster", iLevelBigInterval, speedOfCreation1);
		}	
		else if (iLevel == 48){
			targetMonsterNum = 14;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation5);
		}	
		else if (iLevel == 49){
			targetMonsterNum = 18;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation6);
		}	
		else if (iLevel == 50){
			targetMonsterNum = 4;
			InvokeRepeating("MakeBigMonster", iLevelBigInterval, speedOfCreation1);
		}	
		else if (iLevel == 52){
			targetMonsterNum = 12;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation5);
		}	
		else if (iLevel == 53){
			targetMonsterNum = 22;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation6);
		}	
		else if (iLevel == 54){
			targetMonsterNum = 4;
			InvokeRepeating("MakeBigMonster", iLevelBigInterval, speedOfCreation1);
		}	
		else if (iLevel == 56){
			targetMonsterNum = 10;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation5);
		}	
		else if (iLevel == 57){
			targetMonsterNum = 26;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation6);
		}	
		else if (iLevel == 58){
			targetMonsterNum = 5;
			InvokeRepeating("MakeBigMonster", iLevelBigInterval, speedOfCreation1);
		}		
		else if (iLevel == 60){
			targetMonsterNum = 8;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation5);
		}	
		else if (iLevel == 61){
			targetMonsterNum = 30;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation6);
		}	
		else if (iLevel == 62){
			targetMonsterNum = 5;
			InvokeRepeating("MakeBigMonster", iLevelBigInterval, speedOfCreation1);
		}	
		else if (iLevel == 64){
			targetMonsterNum = 6;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation5);
		}	
		else if (iLevel == 65){
			targetMonsterNum = 34;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation6);
		}	
		else if (iLevel == 66){
			targetMonsterNum = 5;
			InvokeRepeating("MakeBigMonster", iLevelBigInterval, speedOfCreation1);
		}	
		else if (iLevel == 68){
			targetMonsterNum = 4;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation5);
		}	
		else if (iLevel == 69){
			targetMonsterNum = 38;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation6);
		}	
		else if (iLevel == 70){
			targetMonsterNum = 6;
			InvokeRepeating("MakeBigMonster", iLevelBigInterval, speedOfCreation1);
		}	
		else if (iLevel == 72){
			targetMonsterNum = 2;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation5);
		}	
		else if (iLevel == 73){
			targetMonsterNum = 42;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation6);
		}	
		else if (iLevel == 74){
			targetMonsterNum = 6;
			InvokeRepeating("MakeBigMonster", iLevelBigInterval, speedOfCreation1);
		}	
		else if (iLevel == 76){
			targetMonsterNum = 46;
			InvokeRepeating("MakeMonster", iLevelInterval, speedOfCreation6);
		}	
		else if (iLevel == 77){
			targetMonsterNum = 6;
			InvokeRepeating("MakeBigMonster", iLevelBigInterval, speedOfCreation1);
		}			
	}	
	/// <summary>
	/// Called by InvokeRepeating. While bGameState is false, spawns are skipped and not counted, so
	/// the quota is not used up.
	/// </summary>
	private void MakeMonster(){
		if (bGameState){
			monsterNum++;
			int rand = Random.Range(0, arrMonsters.Length);
			// Random.Range(0, Length) returns an index from 0 to Length - 1.
			newMonster = (GameObject)Instantiate(arrMonsters[rand]);
			// Parenting to the Camera object first, then setting local position and scale, puts
			// each spawn at the fixed point at unit scale whatever the parent's scale.
			newMonster.transform.parent = GameObject.Find("Camera").transform;			
			newMonster.transform.localPosition = new Vector3(posXofMonster, posYofMonster, 0);	
			newMonster.transform.localScale = Vector3.one;
		}
	}
	/// <summary>
	/// Works like MakeMonster but draws from arrBigMonsters; each big monster counts once toward
	/// the quota.
	/// </summary>
	private void MakeBigMonster(){
		if (bGameState){
			monsterNum++;
			int rand = Random.Range(0, arrBigMonsters.Length);
			newMonster = (GameObject)Instantiate(arrBigMonsters[rand]);
			newMonster.transform.parent = GameObject.Find("Camera").transform;			
			newMonster.transform.localPosition = new Vector3(posXofMonster, posYofMonster, 0);	
			newMonster.transform.localScale = Vector3.one;
		}
	}
	/// <summary>
	/// Shows the firing sprite, spawns a bullet at ShotPoint's origin, plays ShotSound on this
	/// object's AudioSource, and after 0.13 s restores the normal sprite.
	/// </summary>
	public IEnumerator Shot () {	//shot the player's bullet
		GameObject.Find("player").GetComponent<UISprite>().spriteName = "player_sprite_fire";
		GameObject bullet = (GameObject)Instantiate(Bullet);
		bullet.transform.parent = ShotPoint.transform;
		bullet.transform.localPosition = new Vector3(0, 0, 0);
		bullet.transform.localScale = Vector3.one;
		audio.clip = ShotSound;
		audio.Play();
		
		yield return new WaitForSeconds(0.13f);
		
		GameObject.Find("player").GetComponent<UISprite>().spriteName = "player_sprite_normal";					
	}
	
	/// <summary>
	/// Runs Shot as a coroutine so that its wait does not block the caller.
	/// </summary>
	private void ShotTile(){
		StartCoroutine("Shot");
	}
}
