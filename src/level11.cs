/*
 * Runs a two-player colour-matching level in which pad objects set each player's colour code and
 * barrier objects raise a failure flag when the code does not match. level11_red holds the shared
 * static state: both colour codes (1 to 6), the flag test and a checkpoint counter. It writes that
 * state from trigger collisions. level11 reads it every frame to tint each player's particle
 * system and to move both players forward on CharacterControllers, and when test is set it puts
 * them back at the reached checkpoint and clears the flag. level11 also swaps groups of scene
 * objects held in working, on mouse clicks and on position thresholds.
 */
using UnityEngine;
using UnityStandardAssets.CinematicEffects;
using UnityEngine.UI;
/// <summary>
/// One component serves every pad and barrier: the object's own name picks the rule and the
/// colliding object's name picks the player, so renaming either in the scene turns that rule off.
/// </summary>
public class level11_red : MonoBehaviour {
	/// <summary>
	/// level11 renders the codes as 1 red, 2 green, 3 blue, 4 yellow, 5 magenta and 6 cyan. Both
	/// start at 2, the same values the checkpoint 0 reset restores.
	/// </summary>
	public static int color1 = 2,color2 = 2;
	/// <summary>
	/// Set here by a mismatch; only level11.Update clears it, and only after a reset.
	/// </summary>
	public static bool test;
	/// <summary>
	/// Moves one step per touch in a fixed order that alternates players: Player2 on cYellow 0→1,
	/// Player1 on cFiol 1→2, Player1 on cGolyb 2→3, Player2 on cYellow 3→4. A pad touched out of
	/// order changes only the colour.
	/// </summary>
	public static int checkpoint;
	void OnTriggerEnter(Collider col){ 
		if (col.gameObject.name == "Player1" && gameObject.name == "cRed") {
			color1 = 1;
		}
		if (col.gameObject.name == "Player1" && gameObject.name == "cGreen") {
			color1 = 2;
		}
		if (col.gameObject.name == "Player1" && gameObject.name == "cBlue") {
			color1 = 3;
		}
		if (col.gameObject.name == "Player1" && gameObject.name == "cYellow") {
			color1 = 4;
		}
		if (col.gameObject.name == "Player1" && gameObject.name == "cFiol") {
			if (checkpoint == 1) {
				checkpoint = 2;
			}
			color1 = 5;
		}
		if (col.gameObject.name == "Player1" && gameObject.name == "cGolyb") {
			if (checkpoint == 2) {
				checkpoint = 3;
			}
			color1 = 6;
		}
		if (col.gameObject.name == "Player2" && gameObject.name == "cRed") {
			color2 = 1;
		}
		if (col.gameObject.name == "Player2" && gameObject.name == "cGreen") {
			color2 = 2;
		}
		if (col.gameObject.name == "Player2" && gameObject.name == "cBlue") {
			color2 = 3;
		}
		if (col.gameObject.name == "Player2" && gameObject.name == "cYellow") {
			if (checkpoint == 3) {
				checkpoint = 4;
			}
			if (checkpoint == 0) {
				checkpoint = 1;
			}
			color2 = 4;
		}
		if (col.gameObject.name == "Player2" && gameObject.name == "cFiol") {
			color2 = 5;
		}
		if (col.gameObject.name == "Player2" && gameObject.name == "cGolyb") {
			color2 = 6;
		}
		// Red admits codes 1, 4 and 5, Green admits 2, 4 and 6, Blue admits 3, 5 and 6, and the
		// last three admit only their own code. For example, Player1 with code 6 entering Red
		// fails because 6 is not 1, 4 or 5. A passing player leaves test untouched, so an earlier
		// failure stays pending.
		if (col.gameObject.name == "Player1" && gameObject.name == "Red" && color1 != 1 && color1 != 4 && color1 != 5) {
			test = true;
		}
		if (col.gameObject.name == "Player1" && gameObject.name == "Green" && color1 != 2 && color1 != 4 && color1 != 6) {
			test = true;
		}
		if (col.gameObject.name == "Player1" && gameObject.name == "Blue" && color1 != 3 && color1 != 5 && color1 != 6) {
			test = true;
		}
		if (col.gameObject.name == "Player1" && gameObject.name == "Yellow" && color1 != 4) {
			test = true;
		}
		if (col.gameObject.name == "Player1" && gameObject.name == "Fiol" && color1 != 5) {
			test = true;
		}
		if (col.gameObject.name == "Player1" && gameObject.name == "Golyb" && color1 != 6) {
			test = true;
		}
		if (col.gameObject.name == "Player2" && gameObject.name == "Red" && color2 != 1 && color2 != 4 && color2 != 5) {
			test = true;
		}
		if (col.gameObject.name == "Player2" && gameObject.name == "Green" && color2 != 2 && color2 != 4 && color2 != 6) {
			test = true;
		}
		if (col.gameObject.name == "Player2" && gameObject.name == "Blue" && color2 != 3 && color2 != 5 && color2 != 6) {
			test = true;
		}
		if (col.gameObject.name == "Player2" && gameObject.name == "Yellow" && color2 != 4) {
			test = true;
		}
		if (col.gameObject.name == "Player2" && gameObject.name == "Fiol" && color2 != 5) {
			test = true;
		}
		if (col.gameObject.name == "Player2" && gameObject.name == "Golyb" && color2 != 6) {
			test = true;
		}
	}
	void Update () {
	}
}
/// <summary>
/// Expects working to hold at least 16 entries (indices 0 to 15 are read), and ps1, ps2, camera1,
/// player1 and player2 to be assigned; a missing one throws in Update.
/// </summary>
public class level11 : MonoBehaviour {

	/// <summary>
	/// Starts at 0, so on the first frame it drops below 0 and stays there; it only counts down
	/// while it is between 0 and 1, until a click on working[0] sets it to 0.4.
	/// </summary>
	private float timer;
	/// <summary>
	/// Armed by btn_gkey and spent by the next click that hits any collider.
	/// </summary>
	private bool isGkey;
	public GameObject[] working = new GameObject[30];
	public GameObject[]  images = new GameObject[3];
	public GameObject camera1, player1, player2;
    public ParticleSystem ps1, ps2;
	public float speed = 10.0f;
	public float jumpSpeed = 18.0f;
	public float gravity = 20.0f;
	/// <summary>
	/// The working[9] block and the player1 block both read and write this; player2 uses
	/// moveDirection1 only.
	/// </summary>
	private Vector3 moveDirection = Vector3.zero;
	private Vector3 moveDirection1 = Vector3.zero;
	void Start(){
		// A stored Conts of 1 ends with SaveLoad.testLoad true and resets Conts to 0, so only this
		// entry loads; any other value sets SaveLoad.testSave instead.
		if (PlayerPrefs.GetInt ("Conts") == 1) {
			SaveLoad.testLoad = false;
			SaveLoad.testLoad = true;
			PlayerPrefs.SetInt ("Conts", 0);
			Debug.Log ("LOAD");
		} else {
			SaveLoad.testSave = true;
			Debug.Log ("NEW");
		}
	}
	void LateUpdate () {
    }
	void Update () {
		// Recomputed every frame from the static codes, so a pad touch shows on the next Update; a
		// code outside 1 to 6 keeps the previous colour.
		switch (level11_red.color1) {
		case 1:
                ps1.startColor = Color.red;
			break;
		case 2:
                ps1.startColor = Color.green;
            break;
		case 3:
                ps1.startColor = Color.blue;
			break;
		case 4:
                ps1.startColor = Color.yellow;
            break;
		case 5:
                ps1.startColor = Color.magenta;
			break;
		case 6:
                ps1.startColor = Color.cyan;
			break;
		}
		switch (level11_red.color2) {
		case 1:
                ps2.startColor = Color.red;
                break;
		case 2:
                ps2.startColor = Color.green;
                break;
		case 3:
                ps2.startColor = Color.blue;
                break;
		case 4:
                ps2.startColor = Color.yellow;
                break;
		case 5:
                ps2.startColor = Color.magenta;
                break;
		case 6:
                ps2.startColor = Color.cyan;
                break;
		}

		// Input is applied with both axes negated, rotated by this object's transform and scaled
		// to 10, only while grounded. In the air the horizontal velocity stays as it was while
		// gravity keeps adding downward speed. working[8] follows at a fixed height of 668.
		if (working [9].activeInHierarchy == true) {
			if (working [9].GetComponent<CharacterController> ().isGrounded == true) {
				moveDirection = new Vector3 ((Input.GetAxis ("Horizontal") * -1), 0, (Input.GetAxis ("Vertical") * -1));
				moveDirection = transform.TransformDirection (moveDirection);
				moveDirection *= 10;
			}
			moveDirection.y -= gravity * Time.deltaTime;
			working [9].GetComponent<CharacterController> ().Move (moveDirection * Time.deltaTime);
			Vector3 temp = working [9].transform.position;
			temp.y = 668.0f;
			working [8].transform.position = temp;
		}

		// Both players read the same Jump button, so they jump together when both are grounded.
		// Off the ground, vertical speed falls by gravity per second.
		if (player1.activeInHierarchy == true) {
			if (player1.GetComponent<CharacterController> ().isGrounded == true) {
				moveDirection.y = 0.0f;
				if (Input.GetButton ("Jump")) {
					moveDirection.y = jumpSpeed;
				}
			} else {
				moveDirection.y -= gravity * Time.deltaTime;
			}
			// Player1 moves by moveDirection and Player2 by moveDirection1, so each keeps its own
			// fall and jump; forward speed is always `speed` on z.
			moveDirection.z = speed;
			player1.GetComponent<CharacterController> ().Move (moveDirection * Time.deltaTime);
			if (player2.GetComponent<CharacterController> ().isGrounded == true) {
				moveDirection1.y = 0.0f;
				if (Input.GetButton ("Jump")) {
					moveDirection1.y = jumpSpeed;
				}
			} else {
				moveDirection1.y -= gravity * Time.deltaTime;
			}
			moveDirection1.z = speed;
			player2.GetComponent<CharacterController> ().Move (moveDirection1 * Time.deltaTime);
			// The camera follows player1 along z only; x and y stay pinned.
			Vector3 temp = player1.transform.position;
			temp.x = -4905.3f;
			temp.y = 19.96f;
			camera1.transform.position = temp;
		}

		// All reset points share x and differ in z by checkpoint, with player2 19.7 units above
		// player1. For example, a failure after checkpoint 2 places both at z 367.3 with codes 6
		// and 5.
		if (level11_red.test == true) {
			if (level11_red.checkpoint == 0) {
				level11_red.color1 = 2;
				level11_red.color2 = 2;
			ps1.startColor = Color.green;
			ps2.startColor = Color.green;
				player1.transform.position = new Vector3 (-4964.4f, 2.7f, -122.4f);
				player2.transform.position = new Vector3 (-4964.4f, 22.4f, -122.4f);
				level11_red.test = false;
			}
			if (level11_red.checkpoint == 1) {
				level11_red.color1 = 1;
				level11_red.color2 = 4;
				ps1.startColor = Color.red;
				ps2.startColor = Color.yellow;
				player1.transform.position = new Vector3 (-4964.4f, 2.7f,  178.6f);
				player2.transform.position = new Vector3 (-4964.4f, 22.4f, 178.6f);
				level11_red.test = false;
			}
			if (level11_red.checkpoint == 2) {
				level11_red.color1 = 6;
				level11_red.color2 = 5;
				ps1.startColor = Color.cyan;
				ps2.startColor = Color.magenta;
				player1.transform.position = new Vector3 (-4964.4f, 2.7f, 367.3f);
				player2.transform.position = new Vector3 (-4964.4f, 22.4f,367.3f);
				level11_red.test = false;
			}
			if (level11_red.checkpoint == 3) {
				level11_red.color1 = 6;
				level11_red.color2 = 5;
				ps1.startColor = Color.cyan;
				ps2.startColor = Color.magenta;
				player1.transform.position = new Vector3 (-4964.4f, 2.7f, 460.3f);
				player2.transform.position = new Vector3 (-4964.4f, 22.4f,460.3f);
				level11_red.test = false;
			}
			if (level11_red.checkpoint == 4) {
				level11_red.color1 = 6;
				level11_red.color2 = 5;
				ps1.startColor = Color.cyan;
				ps2.startColor = Color.magenta;
				player1.transform.position = new Vector3 (-4964.4f, 2.7f, 610.5f);
				player2.transform.position = new Vector3 (-4964.4f, 22.4f, 610.5f);
				level11_red.test = false;
			}
		}

		// Passing z 706 ends the run and hides player1, so the activeInHierarchy check stops this
		// from repeating on later frames.
		if (player1.transform.position.z >= 706.0f && player1.activeInHierarchy == true) {
			working [0].SetActive (false);
			working [2].SetActive (true);
			working [3].SetActive (true);
			working [4].SetActive (true);
			working [5].SetActive (true);
			camera1.SetActive (false);
			player1.SetActive (false);
			player2.SetActive (false);
			working [6].transform.position = new Vector3 (-134.52f, 12.87f, 148.28f);
		}

		// working[9]'s run ends only when it is both past z -1350.9 and at x -4857 or greater.
		if (working [9].transform.position.z <= -1350.9f) {
			if (working [9].transform.position.x >= -4857.0f && working [9].activeInHierarchy == true) {
				working [7].SetActive (false);
				working [2].SetActive (true);
				working [3].SetActive (true);
				working [4].SetActive (true);
				working [5].SetActive (true);
				working [9].SetActive (false);
				working [8].SetActive (false);
				working [10].SetActive (true);
			}
		}
		// Example: a timer at 0.06 with a 0.1 s frame becomes -0.04 and is clamped to 0, because
		// 0.06 exceeds 0.05.
		if (timer <= 1.0f && timer >= 0.0f) {
			timer -= Time.deltaTime;
			// A slow frame that would step past the whole window stops on 0, so the window still runs.
			if (timer < 0f && timer + Time.deltaTime > 0.05f) timer = 0f;
		}
		// Runs on every frame the timer spends between 0 and 0.05. It hides working[1] to [4],
		// restores the camera and players, and enables each effect only for a stored value of
		// exactly 1.
		if (timer <= 0.05f && timer >= 0.0f) {
			working [1].SetActive (false);
			working [2].SetActive (false);
			working [3].SetActive (false);
			working [4].SetActive (false);
			camera1.SetActive (true);
			player1.SetActive (true);
			player2.SetActive (true);
			if (PlayerPrefs.GetInt ("bloom") == 1) {
				camera1.GetComponent<Bloom> ().enabled = true;
			} else {
				camera1.GetComponent<Bloom> ().enabled = false;
			}
			if (PlayerPrefs.GetInt ("dof") == 1) {
				camera1.GetComponent<DepthOfField> ().enabled = true;
			} else {
				camera1.GetComponent<DepthOfField> ().enabled = false;
			}
			if (PlayerPrefs.GetInt ("mb") == 1) {
				camera1.GetComponent<MotionBlur> ().enabled = true;
			} else {
				camera1.GetComponent<MotionBlur> ().enabled = false;
			}
		}
		// Applied every frame. images and Models.objneedshow need at least Models.GActive.Length
		// entries.
		AudioListener.volume = PlayerPrefs.GetFloat ("Volume");
		for (int i = 0; i < Models.GActive.Length; i++) {
			Models.objneedshow [i].SetActive (Models.GActive [i]);
			images [i].SetActive (Models.GActive [i]);
		}
		// The ray reaches up to 1000 units from the main camera. The isGkey branch at the end runs
		// for any hit, so one armed click on working[0], [7] or [11] also disarms.
		if (Input.GetMouseButtonDown (0)) {
			RaycastHit hit = new RaycastHit ();
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit, 1000.0f)) {
				if (hit.collider.gameObject == working [0]) {
					Models.testSoundWork = true;
					// The main view returns about 0.35 s later, when the timer enters its 0 to
					// 0.05 window.
					timer = 0.4f;
					working [1].SetActive (true);
					working [1].GetComponent<Animator> ().enabled = true;
				}
				// Switches to the working[8]/[9] mode, giving working[8] the same effect settings
				// that camera1 gets, and hides camera1.
				if (hit.collider.gameObject == working [7]) {
					working [1].SetActive (false);
					working [2].SetActive (false);
					working [3].SetActive (false);
					working [4].SetActive (false);
					working [8].SetActive (true);
					working [9].SetActive (true);
					Models.testSoundWork = true;
					if (PlayerPrefs.GetInt ("bloom") == 1) {
						working [8].GetComponent<Bloom> ().enabled = true;
					} else {
						working [8].GetComponent<Bloom> ().enabled = false;
					}
					if (PlayerPrefs.GetInt ("dof") == 1) {
						working [8].GetComponent<DepthOfField> ().enabled = true;
					} else {
						working [8].GetComponent<DepthOfField> ().enabled = false;
					}
					if (PlayerPrefs.GetInt ("mb") == 1) {
						working [8].GetComponent<MotionBlur> ().enabled = true;
					} else {
						working [8].GetComponent<MotionBlur> ().enabled = false;
					}
					camera1.SetActive (false);
					working [2].SetActive (false);
				}
				if (hit.collider.gameObject == working [11]) {
					Models.testSoundWork = true;
					working [11].SetActive (false);
					working [12].SetActive (true);
				}
				// Hitting working[13] while armed shows working[14] and moves working[15]; any
				// other hit turns working[12] white and raises Models.testSoundNo. A click that
				// hits nothing keeps the flag armed.
				if (hit.collider.gameObject == working [13] && isGkey) {
					Models.testSoundWork = true;
					isGkey = false;
					working [12].SetActive (false);
					working [14].SetActive (true);
					working [15].transform.position = new Vector3 (19.81f, 10.13f, 425.74f);
				} else if(isGkey){
					working [12].GetComponent<Image> ().color = Color.white;
					Models.testSoundNo = true;
					isGkey = false;	
				}
			}
		}
	}
	/// <summary>
	/// Arms the next click for the working[13] check and shows it by tinting working[12]'s Image
	/// green, which needs an Image on working[12].
	/// </summary>
	public void btn_gkey()
	{
		working [12].GetComponent<Image> ().color = Color.green;
		isGkey = true;
	}
}
