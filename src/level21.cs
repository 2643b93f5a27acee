/*
 * Runs one puzzle level: each frame it moves a CharacterController along one axis with gravity,
 * keeps a camera following it, and turns mouse clicks into raycast hits that drive the level's
 * objects. Clicks on ten tiles in game advance three step counters. A one-second timer, restarted
 * by every tile click, then resets the tiles and counters, but a finished sequence first swaps in
 * a working object that the reset leaves alone. The btn_ methods tint a slot green and arm a
 * one-shot flag, and the next click that hits any collider either uses that item on its target or
 * cancels it. The three sequence results and the two isShit uses together unlock the isBrevno use
 * on working[30].
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Object roles are positional: working, game and arroys are filled in the inspector, and the code
/// addresses them only by index.
/// </summary>
public class level21 : MonoBehaviour {
	public GameObject golden;
	public ParticleSystem gps;
	public AudioSource gas;
	/// <summary>
	/// Each of the four flags is armed by its btn_ method and cleared by the next click whose
	/// raycast hits a collider, whether or not the use succeeds; a click that hits nothing leaves
	/// it armed.
	/// </summary>
	private bool isShit = false;
	private bool isLopata = false;
	private bool isBrevno = false;
	private bool isBrevno2 = false;


	/// <summary>
	/// Counts items taken from working[11] and working[12] and is shown in working[14]; each
	/// successful isShit use takes one back, and at zero the working[13] slot is hidden.
	/// </summary>
	private int shit;
	/// <summary>
	/// A counter moves only when the clicked tile is its next expected one, so test1 reaches 5 via
	/// game 0,1,2,3,7, test2 reaches 4 via 4,5,0,6 and test3 reaches 5 via 7,2,8,9,6.
	/// </summary>
	private int test1 = 0;
	private int test2 = 0;
	private int test3 = 0;
	/// <summary>
	/// Seconds left before the tile board resets; it counts down only while in [0, 10] and rests
	/// below zero until a tile click sets it to 1.
	/// </summary>
	private float timer;
	public GameObject[] arroys = new GameObject[2];
	/// <summary>
	/// Three groups of ten: game[0..9] are the clickable tiles, game[j+10] shows while tile j is
	/// present and game[j+20] shows once it is gone.
	/// </summary>
	public GameObject[] game = new GameObject[30];
	/// <summary>
	/// Update reads indices up to 33, so the assigned array needs at least 34 entries.
	/// </summary>
	public GameObject[] working = new GameObject[30];
	public GameObject[] images = new GameObject[3];
	public float speed = 10f;
	public float jumpSpeed = 18f;
	public float gravity = 20f;
	/// <summary>
	/// Kept across frames so gravity keeps adding downward speed while airborne; a grounded frame
	/// replaces it with fresh horizontal input.
	/// </summary>
	Vector3 moveDirection = Vector3.zero;
	void Start () {
		// A Conts value of 1 is consumed here and reset to 0, so only this one scene start takes
		// the load path.
		if(PlayerPrefs.GetInt("Conts") == 1)
		{
			SaveLoad.testLoad = false;
			SaveLoad.testLoad = true;
			PlayerPrefs.SetInt("Conts",0);
			Debug.Log("LOAD");
		}
		else
		{
			SaveLoad.testSave = true;
			Debug.Log("NEW");
		}

		// The three effect toggles are read once here for camera working[1]; the same prefs are
		// applied again to working[2] when the view switches to it.
		if(PlayerPrefs.GetInt("bloom") == 1)
		{working[1].GetComponent<UnityStandardAssets.CinematicEffects.Bloom>().enabled = true;}
		else
		{working[1].GetComponent<UnityStandardAssets.CinematicEffects.Bloom>().enabled = false;}

		if(PlayerPrefs.GetInt("dof") == 1)
		{working[1].GetComponent<UnityStandardAssets.CinematicEffects.DepthOfField>().enabled = true;}
		else
		{working[1].GetComponent<UnityStandardAssets.CinematicEffects.DepthOfField>().enabled = false;}

		if(PlayerPrefs.GetInt("mb") == 1)
		{working[1].GetComponent<UnityStandardAssets.CinematicEffects.MotionBlur>().enabled = true;}
		else
		{working[1].GetComponent<UnityStandardAssets.CinematicEffects.MotionBlur>().enabled = false;}

	}
	void Update () {
		// Example at 0.02 s frames: a click sets 1, the timer falls to 0.04 after 48 frames, the
		// reset below runs on each frame it stays within [0, 0.05], then it drops under zero and
		// stops.
		if(timer <= 10 && timer >= 0)
		{
			timer-= Time.deltaTime;
			// A slow frame that would step past the whole window stops on 0, so the window still runs.
			if (timer < 0f && timer + Time.deltaTime > 0.05f) timer = 0f;
		}
		// Clears tile state and all three counters, so a sequence must finish with every click
		// less than a second apart.
		if (timer <= 0.05f && timer >= 0) {
			test1 = 0;
			test2 = 0;
			test3 = 0;
			for(int j = 0; j <= 9 ; j++)
			{
				game[j+10].SetActive (true);
				game[j+20].SetActive (false);
				game[j].SetActive (true);
			}
		}
		working[14].GetComponent<Text>().text = shit.ToString();
		// Once the golden click has saved this pref, the object stays hidden on every later load.
		if(PlayerPrefs.GetInt("goldModels7") == 1)
		{
			golden.SetActive(false);
		}

		// Input is negated and taken in this component's own transform space before scaling, so 1
		// on the axis gives -30 units per second along local x.
		if (working[0].GetComponent<CharacterController>().isGrounded) {
			moveDirection = new Vector3(Input.GetAxis("Horizontal") * -1, 0, 0);
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= 30f;
		}
		moveDirection.y -= gravity * Time.deltaTime;
		working[0].GetComponent<CharacterController>().Move(moveDirection * Time.deltaTime);
		// The camera follows the controller in x and y while its z stays pinned at 100.
		Vector3 tpos = working[0].transform.position;
		tpos.z = 100f;
		working[1].transform.position = tpos;

		AudioListener.volume = PlayerPrefs.GetFloat("Volume");
		// Each GActive flag drives both objneedshow[i] and images[i], so images needs at least
		// GActive.Length entries.
		for (int i = 0; i < Models.GActive.Length; i++) {
			Models.objneedshow[i].SetActive (Models.GActive [i]);
			images [i].SetActive (Models.GActive [i]);
		}

		if (Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			// Clicks that hit no collider within 1000 units skip all handling below, including
			// cancelling an armed item.
			if (Physics.Raycast (ray, out hit, 1000)) {
				if (hit.collider.gameObject == arroys [0]) {
					if (working [0].GetComponent<CharacterController> ().isGrounded) {
						// 30/-1 is integer division giving -30, so after the scale of 30 this
						// press moves at -900 along local x for this frame, in addition to the
						// regular Move above.
						moveDirection = new Vector3 (30/-1, 0, 0);
						moveDirection = transform.TransformDirection (moveDirection);
						moveDirection *= 30f;
					}
					moveDirection.y -= gravity * Time.deltaTime;
					working [0].GetComponent<CharacterController> ().Move (moveDirection * Time.deltaTime);
				}
				if (hit.collider.gameObject == arroys [1]) {
					if (working [0].GetComponent<CharacterController> ().isGrounded) {
						moveDirection = new Vector3 (30f, 0, 0);
						moveDirection = transform.TransformDirection (moveDirection);
						moveDirection *= 30f;
					}
					moveDirection.y -= gravity * Time.deltaTime;
					working [0].GetComponent<CharacterController> ().Move (moveDirection * Time.deltaTime);
				}
				if (hit.collider.gameObject == golden) {
					PlayerPrefs.SetInt ("goldModels7", 1);
					PlayerPrefs.Save ();
					Instantiate (gps, hit.collider.gameObject.transform.position, hit.collider.gameObject.transform.rotation);
					gas.Play ();
					golden.SetActive (false);
				}


				// Switches to the second view: working[3] and [4] swap, camera working[1] is
				// disabled, and working[2] is enabled with the same effect prefs.
				if (hit.collider.gameObject == working [3]) {
					Models.testSoundWork = true;
					working [3].SetActive (false);
					working [4].SetActive (true);
					working [1].SetActive (false);
					working [2].SetActive (true);
					if(PlayerPrefs.GetInt("bloom") == 1)
					{working[2].GetComponent<UnityStandardAssets.CinematicEffects.Bloom>().enabled = true;}
					else
					{working[2].GetComponent<UnityStandardAssets.CinematicEffects.Bloom>().enabled = false;}

					if(PlayerPrefs.GetInt("dof") == 1)
					{working[2].GetComponent<UnityStandardAssets.CinematicEffects.DepthOfField>().enabled = true;}
					else
					{working[2].GetComponent<UnityStandardAssets.CinematicEffects.DepthOfField>().enabled = false;}

					if(PlayerPrefs.GetInt("mb") == 1)
					{working[2].GetComponent<UnityStandardAssets.CinematicEffects.MotionBlur>().enabled = true;}
					else
					{working[2].GetComponent<UnityStandardAssets.CinematicEffects.MotionBlur>().enabled = false;}
				}
				// The pose is set in the same frame that working[4] goes inactive, so the pinning
				// check further down does not override it.
				if (hit.collider.gameObject == working [4]) {
					Models.testSoundWork = true;
					working [4].SetActive (false);
					working [3].SetActive (true);
					working [2].SetActive (false);
					working [1].SetActive (true);
					working [0].transform.position = new Vector3(-64f, 35.9f, 58.1f); 
					working [5].transform.rotation = working [6].transform.rotation;
					working [0].transform.rotation = new Quaternion (0,180,0,0);
				}
				if (hit.collider.gameObject == working [7]) {
					working [7].SetActive (false);
					working [8].SetActive (true);
					Models.testSoundWork = true;
				}
				if (hit.collider.gameObject == working [9]) {
					working [9].SetActive (false);
					working [10].SetActive (true);
					Models.testSoundWork = true;
				}
				if (hit.collider.gameObject == working [15]) {
					working [15].SetActive (false);
					working [16].SetActive (true);
					Models.testSoundWork = true;
				}
				// working[11] and working[12] each add one to shit and show the shared working[13]
				// slot.
				if (hit.collider.gameObject == working [11]) {
					shit++;
					working [11].SetActive (false);
					working [13].SetActive (true);
					Models.testSoundWork = true;
				}
				if (hit.collider.gameObject == working [12]) {
					shit++;
					working [12].SetActive (false);
					working [13].SetActive (true);
					Models.testSoundWork = true;
				}
				// An armed isLopata is spent on any hit: on working[17] it hides the slot
				// working[10] and shows working[18]; on anything else the slot is untinted and
				// testSoundNo is raised.
				if (hit.collider.gameObject == working [17] && isLopata == true) {
					isLopata = false;
					working [10].SetActive (false);
					working [17].SetActive (false);
					working [18].SetActive (true);
					Models.testSoundWork = true;
				}
				else  if(isLopata == true)
				{
					working [10].GetComponent<Image>().color = Color.white;
					Models.testSoundNo = true;
					isLopata = false;
				}
				// Each success takes one from shit and reveals working[20] or working[22]; the
				// later check activates working[29] once both are shown.
				if (hit.collider.gameObject == working [19] && isShit == true) {
					Models.testSoundWork = true;
					working [19].SetActive (false);
					isShit = false;
					working [13].GetComponent<Image>().color = Color.white;
					shit -= 1;
					working [20].SetActive (true);
				}
				else if(hit.collider.gameObject == working [21] && isShit == true)
				{
					Models.testSoundWork = true;
					working [21].SetActive (false);
					isShit = false;
					working [13].GetComponent<Image>().color = Color.white;
					shit -= 1;
					working [22].SetActive (true);
				}
				else if(isShit == true)
				{
					working [13].GetComponent<Image>().color = Color.white;
					Models.testSoundNo = true;
					isShit = false;
				}



				// Every tile click restarts the one-second window and hides its tile, so each tile
				// counts at most once per window; one click on game[0] can advance test1 and test2
				// together.
				if (hit.collider.gameObject == game [0]) {
					timer = 1f;
					game [0].SetActive (false);
					Models.testSoundWork = true;
					if (test1 == 0) {
						test1++;
					}
					if (test2 == 2) {
						test2++;
					}
				}
				if (hit.collider.gameObject == game [1]) {
					timer = 1f;
					game [1].SetActive (false);
					Models.testSoundWork = true;
					if (test1 == 1) {
						test1++;
					}
				}
				if (hit.collider.gameObject == game [2]) {
					timer = 1f;
					game [2].SetActive (false);
					Models.testSoundWork = true;
					if (test1 == 2) {
						test1++;
					}
					if (test3 == 1) {
						test3++;
					}
				}
				if (hit.collider.gameObject == game [3]) {
					timer = 1f;
					game [3].SetActive (false);
					Models.testSoundWork = true;
					if (test1 == 3) {
						test1++;
					}
				}
				if (hit.collider.gameObject == game [4]) {
					timer = 1f;
					game [4].SetActive (false);
					Models.testSoundWork = true;
					if (test2 == 0) {
						test2++;
					}
				}
				if (hit.collider.gameObject == game [5]) {
					timer = 1f;
					game [5].SetActive (false);
					Models.testSoundWork = true;
					if (test2 == 1) {
						test2++;
					}
				}
				if (hit.collider.gameObject == game [6]) {
					timer = 1f;
					game [6].SetActive (false);
					Models.testSoundWork = true;
					if (test2 == 3) {
						test2++;
					}
					if (test3 == 4) {
						test3++;
					}
				}
				if (hit.collider.gameObject == game [7]) {
					timer = 1f;
					game [7].SetActive (false);
					Models.testSoundWork = true;
					if (test1 == 4) {
						test1++;
					}
					if (test3 == 0) {
						test3++;
					}
				}
				if (hit.collider.gameObject == game [8]) {
					timer = 1f;
					game [8].SetActive (false);
					Models.testSoundWork = true;
					if (test3 == 2) {
						test3++;
					}
				}
				if (hit.collider.gameObject == game [9]) {
					timer = 1f;
					game [9].SetActive (false);
					Models.testSoundWork = true;
					if (test3 == 3) {
						test3++;
					}
				}



				// Needs isBrevno armed and working[26] to [29] all active: 26 to 28 come from the
				// three finished sequences and 29 from both isShit uses.
				if (hit.collider.gameObject == working [30] && isBrevno == true && working[29].activeInHierarchy == true && working[28].activeInHierarchy == true && working[27].activeInHierarchy == true && working[26].activeInHierarchy == true) {
					isBrevno = false;
					working [8].SetActive (false);
					working [31].GetComponent<Animator> ().enabled = true;
					working [33].SetActive (true);
					Models.testSoundWork = true;
				}
				else if(isBrevno == true){
					working [8].GetComponent<Image>().color = Color.white;
					Models.testSoundNo = true;
					isBrevno = false;
				}
				// isBrevno2 targets the same working[30] with no further condition.
				if (hit.collider.gameObject == working [30] && isBrevno2 == true) {
					isBrevno2 = false;
					working [16].SetActive (false);
					working [32].GetComponent<Animator> ().enabled = true;
					Models.testSoundWork = true;
				}
				else if(isBrevno2)
				{
					working [16].GetComponent<Image>().color = Color.white;
					Models.testSoundNo = true;
					isBrevno2 = false;
				}

			}
		}

		if (shit == 0) {
			working [13].SetActive (false);
		}


		// While the second view is active, the controller is held at a fixed spot every frame,
		// overriding movement.
		if (working [4].activeInHierarchy) {
			working [0].transform.position = new Vector3 (-262.5f, 35.9f, -42.1f); 
		}

		// Runs every frame, so a hidden tile keeps its game[i+10] off and game[i+20] on until the
		// timer reset restores them.
		for (int i = 0; i <= 9; i++) {
			if (!game [i].activeInHierarchy) {
				game [i + 10].SetActive (false);
				game [i + 20].SetActive (true);
			}
		}

		// The activeInHierarchy test makes each swap happen once, and the result persists after
		// the board reset clears the counter.
		if (test1 == 5 && working [23].activeInHierarchy == true) {
			working [26].SetActive (true);
			working [23].SetActive (false);
		}
		if (test2 == 4 && working [24].activeInHierarchy == true) {
			working [27].SetActive (true);
			working [24].SetActive (false);
		}
		if (test3 == 5 && working [25].activeInHierarchy == true) {
			working [28].SetActive (true);
			working [25].SetActive (false);
		}

		if (working[20].activeInHierarchy && working[22].activeInHierarchy && !working[29].activeInHierarchy) {
			working [29].SetActive (true);
		}

	}
	/// <summary>
	/// These four public methods share one pattern: tint a slot green and arm its flag for the next
	/// click that hits a collider.
	/// </summary>
	public void btn_shit()
	{
		working [13].GetComponent<Image>().color = Color.green;
		isShit = true;
	}
	public void btn_lopata()
	{
		working [10].GetComponent<Image>().color = Color.green;
		isLopata = true;
	}
	public void btn_brevno()
	{
		working [8].GetComponent<Image>().color = Color.green;
		isBrevno = true;
	}
	public void btn_brevno2()
	{
		working [16].GetComponent<Image>().color = Color.green;
		isBrevno2 = true;
	}
}
