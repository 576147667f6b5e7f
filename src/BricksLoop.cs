using UnityEngine;
using System.Collections;

/// <summary>
/// Holds the tile settings that the rows read, and after each black-tile tap shifts the stack tags
/// one slot down and adds a new row at the top.
/// </summary>
public class BricksLoop : MonoBehaviour {
	public GameObject[] arrBricks;
	public GameObject sprOOPS;
	public float SpeedOfBricks = 10f;
	public bool bTouchTileState = true;

	private void StackExchange(){
		// A row still sliding out from the tap before leaves now, so only one row is tagged stack0.
		GameObject oldBricks = GameObject.FindWithTag("stack0");
		if (oldBricks != null){
			oldBricks.tag = "Untagged";
			Destroy(oldBricks);
		}
		for (int i = 1; i < 8; i++){
			GameObject.FindWithTag("stack" + i).tag = "stack" + (i - 1);
		}
		int rand = Random.Range(0, arrBricks.Length);
		GameObject newBricks = (GameObject)Instantiate(arrBricks[rand]);
		newBricks.transform.parent = transform;
		newBricks.transform.localPosition = new Vector3(0, 790, 0);
		newBricks.transform.localScale = Vector3.one;
		newBricks.tag = "stack7";
	}
}
