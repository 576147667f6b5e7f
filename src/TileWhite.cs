/*
 * Enables this tile's button only while BricksLoop.bTouchTileState is true and the parent is
 * tagged stack2. A click flashes the tile red, turns touch input off and shows the sprOOPS sprite,
 * then Invoke calls fade the sprite out and turn input back on.
 */
using UnityEngine;

public class TileWhite : MonoBehaviour {

    // Use this for initialization
	void Start () {
        // Wires the button to clickedWhiteTile at startup; Update sets it again while on stack2.
        gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
        gameObject.GetComponent<UIButtonMessage>().functionName = "clickedWhiteTile";
	}
	
	// Update is called once per frame
	void Update () {
	    string checkstate = gameObject.transform.parent.gameObject.tag;

	    if(GameObject.Find("TileManager").GetComponent<BricksLoop>().bTouchTileState == true) {
            if (checkstate == "stack2") {
                gameObject.GetComponent<BoxCollider>().enabled = true;
                gameObject.GetComponent<UIButton>().enabled = true;
                gameObject.GetComponent<UIButtonMessage>().enabled = true;
                gameObject.GetComponent<UIButtonScale>().enabled = true;
                gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
                gameObject.GetComponent<UIButtonMessage>().functionName = "clickedWhiteTile";
            } else {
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

    public void clickedWhiteTile() {

        // TurnWhite is scheduled as the 0.1s red tween ends, so the tile returns to white over the
        // next 0.5s.
        TweenColor.Begin(gameObject, 0.1f, Color.red);
        Invoke("TurnWhite", 0.1f);

        // Clearing the flag makes each TileBlack and TileWhite disable its button from its next
        // Update.
        GameObject.Find("TileManager").GetComponent<BricksLoop>().bTouchTileState = false;
        ScaleUpOOPS();
    }

    void TurnWhite() {
        TweenColor.Begin(gameObject, 0.5f, Color.white);
    }

    void ScaleUpOOPS() {
        float timeCtrl = 0.1f;
        GameObject sprOOPS = GameObject.Find("TileManager").GetComponent<BricksLoop>().sprOOPS;

        TweenScale.Begin(sprOOPS, timeCtrl, Vector3.one);
        TweenAlpha.Begin(sprOOPS, timeCtrl, 1);

        // The sprite holds for 0.5s after its 0.1s grow, so ScaleDownOOPS runs 0.6s after the
        // click.
        Invoke("ScaleDownOOPS", timeCtrl + 0.5f);
    }

    void ScaleDownOOPS() {
        float timeCtrl = 0.1f;
        GameObject sprOOPS = GameObject.Find("TileManager").GetComponent<BricksLoop>().sprOOPS;

        TweenScale.Begin(sprOOPS, timeCtrl, Vector3.one * 0.9f);
        TweenAlpha.Begin(sprOOPS, timeCtrl, 0);

        // Touch input returns after 0.09s, just before the 0.1s fade ends, about 0.69s after the
        // click.
        Invoke("TouchTileEnable", timeCtrl - 0.01f);
    }

    void TouchTileEnable() { GameObject.Find("TileManager").GetComponent<BricksLoop>().bTouchTileState = true; }
}
