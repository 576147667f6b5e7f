/*
 * Each frame, turns this tile's collider and button components on only while
 * BricksLoop.bTouchTileState is true and the parent is tagged stack2. A click then fades the tile,
 * messages TileManager and GM, and flags all seven tagged stacks to move.
 */
using UnityEngine;

public class TileBlack : MonoBehaviour {
    public GameObject grayBrick;
    // Use this for initialization
    void Start () {
	}

	// Update is called once per frame
	void Update () {
        // The parent's tag is read again every frame, so a change of the parent's tag takes effect
        // on the next Update.
        string checkstate = gameObject.transform.parent.gameObject.tag;

	    if(GameObject.Find("TileManager").GetComponent<BricksLoop>().bTouchTileState == true) {
            if (checkstate == "stack2") {
                gameObject.GetComponent<BoxCollider>().enabled = true;
                gameObject.GetComponent<UIButton>().enabled = true;
                gameObject.GetComponent<UIButtonMessage>().enabled = true;
                gameObject.GetComponent<UIButtonScale>().enabled = true;
                // The target and handler are set every frame the tile is active on stack2, so the
                // button always calls clickedBlackTile.
                gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
                gameObject.GetComponent<UIButtonMessage>().functionName = "clickedBlackTile";
            }
            else if (checkstate == "stack1") {
                // On stack1 only the collider and message are turned off; UIButton and
                // UIButtonScale keep whatever state they had.
                gameObject.GetComponent<BoxCollider>().enabled = false;
                gameObject.GetComponent<UIButtonMessage>().enabled = false;
            }
            else if (checkstate != "stack1" && checkstate != "stack2") {
                gameObject.GetComponent<BoxCollider>().enabled = false;
                gameObject.GetComponent<UIButton>().enabled = false;
                gameObject.GetComponent<UIButtonMessage>().enabled = false;
                gameObject.GetComponent<UIButtonScale>().enabled = false;
            }
        } 
        else {
            gameObject.GetComponent<BoxCollider>().enabled = false;
            gameObject.GetComponent<UIButton>().enabled = false;
            gameObject.GetComponent<UIButtonMessage>().enabled = false;
            gameObject.GetComponent<UIButtonScale>().enabled = false;
        }
	}

    /// <summary>
    /// Acts only when the parent is tagged stack2, the one case where Update leaves the collider
    /// on; the fade to alpha 0.3 over 0.1s runs for any tag.
    /// </summary>
    public void clickedBlackTile() {
        TweenAlpha.Begin(gameObject, 0.1f, 0.3f);
        string checkstate = gameObject.transform.parent.gameObject.tag;

        if (checkstate == "stack2") {
            // StackExchange goes to TileManager before the seven stacks are flagged to move, and
            // GM gets ShotTile last.
            GameObject.Find("TileManager").SendMessage("StackExchange");  

            GameObject.FindWithTag("stack0").GetComponent<MoveStacks>().moveToPosState = true;
            GameObject.FindWithTag("stack1").GetComponent<MoveStacks>().moveToPosState = true;
            GameObject.FindWithTag("stack2").GetComponent<MoveStacks>().moveToPosState = true;
            GameObject.FindWithTag("stack3").GetComponent<MoveStacks>().moveToPosState = true;
            GameObject.FindWithTag("stack4").GetComponent<MoveStacks>().moveToPosState = true;
            GameObject.FindWithTag("stack5").GetComponent<MoveStacks>().moveToPosState = true;
            GameObject.FindWithTag("stack6").GetComponent<MoveStacks>().moveToPosState = true;

            GameObject.Find("GM").SendMessage("ShotTile");
        }
    }
}
