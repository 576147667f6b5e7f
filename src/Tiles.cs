using UnityEngine;

/// <summary>
/// Both handlers only log. Start routes clicks to clickedBlackTile.
/// </summary>
public class Tiles : MonoBehaviour {

    // Use this for initialization
    void Start() {
        gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
        gameObject.GetComponent<UIButtonMessage>().functionName = "clickedBlackTile";
    }

    // Update is called once per frame
    void Update() {

    }

    public void clickedBlackTile() {
        Debug.Log("Black!!");
    }

    public void clickedWhiteTile() {
        Debug.Log("White!!");
    }
}
