/*
 * While moveToPosState is set, slides this stack object down toward a fixed height chosen by its
 * tag, and destroys the stack0 object once it arrives. The eight slots are 220 units apart, from
 * -750 for stack0 to 790 for stack7. The speed factor is read once, in Start, from TileManager's
 * BricksLoop.
 */
using UnityEngine;

public class MoveStacks : MonoBehaviour {

	Vector3 pos0;
	Vector3 pos1;
	Vector3 pos2;
	Vector3 pos3;
	Vector3 pos4;
	Vector3 pos5;
	Vector3 pos6;
	Vector3 pos7;
	float SpeedOfBricks;
	public bool moveToPosState = false;
	/// <summary>
	/// Lerp never quite reaches its target, so movement ends once y is within this many units above
	/// the slot.
	/// </summary>
	public float deltaPosStop = 3f;
	
	
	// Use this for initialization
	void Start () {
		pos0 = new Vector3(0, -750, 0f);
		pos1 = new Vector3(0, -530, 0f);
		pos2 = new Vector3(0, -310, 0f);
		pos3 = new Vector3(0, -90, 0f);
		pos4 = new Vector3(0, 130, 0f);
		pos5 = new Vector3(0, 350, 0f);
		pos6 = new Vector3(0, 570, 0f);
		pos7 = new Vector3(0, 790, 0f);	
		// Copied at start, so later changes in BricksLoop do not reach this object.
		SpeedOfBricks = GameObject.Find("TileManager").GetComponent<BricksLoop>().SpeedOfBricks;
		moveToPosState = false;
	}
	
	void Update () {
		if (moveToPosState){	//if moveto state. 
			if (gameObject.tag == "stack0"){
				// Each frame covers the fraction smoothDeltaTime × SpeedOfBricks of the remaining
				// gap, easing out. Example: with a factor of 0.1, a stack at -90 bound for -310
				// moves to -112, then to about -131.8.
				gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, pos0, Time.smoothDeltaTime * SpeedOfBricks);
				// Only a downward approach is expected: a stack that starts at or below its slot
				// stops after one step.
				if (gameObject.transform.localPosition.y <= pos0.y + deltaPosStop){
					moveToPosState = false;
					// stack0 is the bottom slot, so arriving there removes the object.
					Destroy(gameObject);
				}
			}
			else if (gameObject.tag == "stack1"){
				gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, pos1, Time.smoothDeltaTime * SpeedOfBricks);
				if (gameObject.transform.localPosition.y <= pos1.y + deltaPosStop){
					moveToPosState = false;
				}
			}
			else if (gameObject.tag == "stack2"){
				gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, pos2, Time.smoothDeltaTime * SpeedOfBricks);
				if (gameObject.transform.localPosition.y <= pos2.y + deltaPosStop){
					moveToPosState = false;
				}
			}
			else if (gameObject.tag == "stack3"){
				gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, pos3, Time.smoothDeltaTime * SpeedOfBricks);
				if (gameObject.transform.localPosition.y <= pos3.y + deltaPosStop){
					moveToPosState = false;
				}
			}
			else if (gameObject.tag == "stack4"){
				gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, pos4, Time.smoothDeltaTime * SpeedOfBricks);
				if (gameObject.transform.localPosition.y <= pos4.y + deltaPosStop){
					moveToPosState = false;
				}
			}
			else if (gameObject.tag == "stack5"){
				gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, pos5, Time.smoothDeltaTime * SpeedOfBricks);
				if (gameObject.transform.localPosition.y <= pos5.y + deltaPosStop){
					moveToPosState = false;
				}
			}
			else if (gameObject.tag == "stack6"){
				gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, pos6, Time.smoothDeltaTime * SpeedOfBricks);
				if (gameObject.transform.localPosition.y <= pos6.y + deltaPosStop){
					moveToPosState = false;
				}
			}
			else if (gameObject.tag == "stack7"){
				gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, pos7, Time.smoothDeltaTime * SpeedOfBricks);
				if (gameObject.transform.localPosition.y <= pos7.y + deltaPosStop){
					moveToPosState = false;
				}
			}
		}		
	}
}
