/*
 * Makes a grass sprite half transparent while a Player-tagged collider is inside its trigger or a
 * telescope timer is running, and fully opaque again once both have ended. Update compares the
 * wanted state with bTransparent, so the colour is written only when the state changes.
 */
using UnityEngine;

public class Grassland : MonoBehaviour {
	float fTransparentTime = 0.0f;
	bool bPlayerEnter = false;
	bool bTransparent = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (bTransparent){
			// If iContinueTime were 5 and the telescope were used at time 10, the grass stays
			// transparent until time 15 unless the player is still inside.
			if (!bPlayerEnter && fTransparentTime < Time.time){
				endTransparent();
				return;
			}
		}else{
			if (bPlayerEnter || fTransparentTime >= Time.time){
				beginTransparent();
				return;
			}
		}
	}

	public void useTelescope(){
		// Overwrites the end time rather than adding to it, so a second use restarts the full
		// duration from now.
		fTransparentTime = Time.time + Telescope.iContinueTime;
	}

	public void playerEnter(){
		bPlayerEnter = true;
	}

	public void playerLeave(){
		bPlayerEnter = false;
	}

	void beginTransparent(){
		bTransparent = true;

		SpriteRenderer gSr = this.gameObject.transform.GetComponent<SpriteRenderer>();
		Color gColor = gSr.color;
		gColor.a = 0.5f;	
		gSr.color = gColor;
	}

	void endTransparent(){
		bTransparent = false;

		SpriteRenderer gSr = this.gameObject.transform.GetComponent<SpriteRenderer>();
		Color gColor = gSr.color;
		gColor.a = 1.0f;	
		gSr.color = gColor;
	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Player") {
			playerEnter();
		}
	}

	void OnTriggerExit (Collider other) {
		if (other.gameObject.tag == "Player") {
			playerLeave();
		}
	}
}
