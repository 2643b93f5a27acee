/*
 * Runs one puzzle level. Each frame it moves the character controller in working[0], keeps
 * working[1] following it at z = 100, mirrors Models.GActive onto shown objects, and turns mouse
 * clicks into raycasts that switch objects in working on and off. The btn_ methods arm an item and
 * tint its slot green, and the next click that hits a collider either uses the item on its target
 * or disarms it. A 30 second timer starts once working[14], [16] and [18] are all active, and it
 * opens the window in which working[19] appears.
 */
using UnityEngine;
using UnityStandardAssets.CinematicEffects;

public class level19 : MonoBehaviour {
	public GameObject[] arroys = new GameObject[2];
	public GameObject[] working = new GameObject[30];
	public GameObject[] images = new GameObject[3];

	public float speed = 10f;
	public float jumpSpeed = 18f;
	public float gravity = 20f;

	private Vector3 moveDirection = Vector3.zero;

	/// <summary>
	/// Counts down only while working[14], [16] and [18] are all active; otherwise the end of
	/// Update sets it to -1, which is outside the countdown range.
	/// </summary>
	private float timer;
	private int clicks;
	/// <summary>
	/// Counts items used on working[32]; reaching 2 moves working[33] once.
	/// </summary>
	private int step;

	private bool isKey;
	private bool isBanka;
	private bool isLeika;

	/// <summary>
	/// Lets timer be loaded with 30 only on the first frame all three objects are active, and is
	/// cleared when any of them goes off.
	/// </summary>
	private bool vods;

	void Start () {
		// A value of 1 requests a load and is reset to 0, so the next start requests a save unless
		// the value is set to 1 again.
		if (PlayerPrefs.GetInt ("Conts") == 1) {
			SaveLoad.testLoad = false;
			SaveLoad.testLoad = true;
			PlayerPrefs.SetInt ("Conts", 0);
			Debug.Log ("LOAD");
		} else {
			SaveLoad.testSave = true;
			Debug.Log ("NEW");
				}

		// Each effect is on only when its key holds 1; a missing key reads as 0 and turns the
		// effect off.
		if (PlayerPrefs.GetInt("bloom") == 1) {
			working[1].GetComponent<Bloom> ().enabled = true;
		}else{
			working[1].GetComponent<Bloom> ().enabled = false;
		}
		if (PlayerPrefs.GetInt("dof") == 1) {
			working[1].GetComponent<DepthOfField> ().enabled =true;
		}
		else {
			working[1].GetComponent<DepthOfField> ().enabled =false;
		}
		if (PlayerPrefs.GetInt("mb") == 1) {
			working[1].GetComponent<MotionBlur> ().enabled =true;
		}
		else {
			working[1].GetComponent<MotionBlur> ().enabled =false;
		}
	}
	
	void Update () {
		if (timer <= 60 && timer >= 0) {
			timer -= Time.deltaTime;
			// A slow frame that would step past the whole window stops on 0, so the window still runs.
			if (timer < 0f && timer + Time.deltaTime > 0.05f) timer = 0f;
		}
		// Stays true for every frame the timer sits between 0 and 0.05. This keeps slot 19 on and
		// holds clicks at zero until the timer drops below zero.
		if (timer <= 0.05f && timer >= 0) {
			working [19].SetActive (true);
			clicks = 0;
		}
		// A grounded frame rebuilds moveDirection, which zeroes the fall speed. The axis is
		// negated and scaled by 30, so full positive input moves 30 units per second along -x of
		// this script's transform.
		if (working[0].GetComponent<CharacterController>().isGrounded) {
			moveDirection = new Vector3(Input.GetAxis("Horizontal")*-1f, 0, 0);
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= 30f;
		}
		// In the air y keeps accumulating: with gravity 20 and 0.02 s frames it drops by 0.4 each
		// frame.
		moveDirection.y -= gravity * Time.deltaTime;
		working [0].GetComponent<CharacterController>().Move(moveDirection * Time.deltaTime);
		var npos = working[0].transform.position;
		npos.z = 100f;
		working [1].transform.position = npos;
		// Read every frame, so a change applies at once; a missing key reads as 0 and mutes.
		AudioListener.volume = PlayerPrefs.GetFloat ("Volume");
		// images and Models.objneedshow are indexed by the same i, so both need at least
		// Models.GActive.Length entries.
		for (int i = 0; i < Models.GActive.Length; i++)
		{
			Models.objneedshow[i].SetActive(Models.GActive[i]);
			images[i].SetActive(Models.GActive[i]);
		}
		if (Input.GetMouseButtonDown(0)) 
		{
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 1000)) {
				
				// The arrow push lasts only for the click frame: 30 times 30 gives 900 units per
				// second, or 18 units in a 0.02 s frame, before the next grounded frame rebuilds
				// moveDirection from the axis.
				if (hit.collider.gameObject == arroys [0]) { 
					if (working[0].GetComponent<CharacterController>().isGrounded) {
						moveDirection = new Vector3(-30f, 0, 0);
						moveDirection = transform.TransformDirection(moveDirection);
						moveDirection *= 30f;
					}
					moveDirection.y -= gravity * Time.deltaTime;
					working [0].GetComponent<CharacterController>().Move(moveDirection * Time.deltaTime);
				}
				if (hit.collider.gameObject == arroys [1]) { 
					if (working[0].GetComponent<CharacterController>().isGrounded) {
						moveDirection = new Vector3(30f, 0, 0);
						moveDirection = transform.TransformDirection(moveDirection);
						moveDirection *= 30f;
					}
					moveDirection.y -= gravity * Time.deltaTime;
					working [0].GetComponent<CharacterController>().Move(moveDirection * Time.deltaTime);
				}

				// Switches the view from working[1] to working[2] and gives working[2] the effect
				// settings that Start gave working[1].
				if (hit.collider.gameObject == working[3]) 
				{ 
					Models.testSoundWork = true;
					working [3].SetActive (false);
					working [4].SetActive (true);
					working [1].SetActive (false);
					working [2].SetActive (true);
						if (PlayerPrefs.GetInt("bloom") == 1) {
						working[2].GetComponent<Bloom> ().enabled = true;
					}else{
						working[2].GetComponent<Bloom> ().enabled = false;
					}
					if (PlayerPrefs.GetInt("dof") == 1) {
						working[2].GetComponent<DepthOfField> ().enabled =true;
					}
					else {
						working[2].GetComponent<DepthOfField> ().enabled =false;
					}
					if (PlayerPrefs.GetInt("mb") == 1) {
						working[2].GetComponent<MotionBlur> ().enabled =true;
					}
					else {
						working[2].GetComponent<MotionBlur> ().enabled =false;
					}
				}
				// Undoes the working[3] switch and places the character at x = -64.
				if (hit.collider.gameObject == working[4]) 
				{ Models.testSoundWork = true;
					working [4].SetActive (false);
					working [3].SetActive (true);
					working [2].SetActive (false);
					working [1].SetActive (true);
					working [0].transform.position = new Vector3 (-64f, 35.9f, 58.1f);
					working [5].transform.rotation = working[6].transform.rotation;
					working [0].transform.rotation = new Quaternion (0f, 180f, 0f, 0f);

				}
				if (hit.collider.gameObject == working[7]) 
				{ 
					Models.testSoundWork = true;
					working [7].SetActive (false);
					working[8].SetActive(true);
				}
				if (hit.collider.gameObject == working[9]) 
				{ 
					Models.testSoundWork = true;
					working [9].SetActive (false);
					working[10].SetActive(true);
				}
				if (hit.collider.gameObject == working[11]) 
				{ 
					Models.testSoundWork = true;
					working [11].SetActive (false);
					working[12].SetActive(true);
				}
				// working[11] and working[12] swap; the click that turns one on cannot turn it off
				// again, since hit still names the clicked object.
				if (hit.collider.gameObject == working[12]) 
				{ 
					Models.testSoundWork = true;
					working [12].SetActive (false);
					working[11].SetActive(true);
				}
				if (hit.collider.gameObject == working[13]) 
				{ 
					Models.testSoundWork = true;
					working [14].SetActive (!working[14].activeInHierarchy);
				}
				if (hit.collider.gameObject == working[15]) 
				{ 
					Models.testSoundWork = true;
					working [16].SetActive (!working[16].activeInHierarchy);
				}
				if (hit.collider.gameObject == working[17]) 
				{ 
					Models.testSoundWork = true;
					working [18].SetActive (!working[18].activeInHierarchy);
				}
				// Either object flips both, so if one is on they trade places; each such click
				// adds one to clicks.
				if (hit.collider.gameObject == working[20] || hit.collider.gameObject == working[21]) 
				{ 
					Models.testSoundWork = true;
					working [20].SetActive (!working[20].activeInHierarchy);
					working [21].SetActive (!working[21].activeInHierarchy);
					clicks++;
				}
				if (hit.collider.gameObject == working[24]) 
				{ 
					Models.testSoundWork = true;
					working [24].SetActive (false);
					working[25].SetActive(true);
				}
				if (hit.collider.gameObject == working[26]) 
				{ 	Models.testSoundWork = true;
					working [26].SetActive (false);
					working[27].SetActive(true);
				}
				if (hit.collider.gameObject == working[28]) 
				{ 
					Models.testSoundWork = true;
					working [28].SetActive (false);
					working[29].SetActive(true);
				}
				// With the key armed the click is spent: hitting working[30] opens working[31] and
				// switches to working[2], and any other hit disarms the key and raises the no
				// sound. A click that hits no collider leaves the key armed.
				if (hit.collider.gameObject == working[30] && isKey) 
				{ 
					isKey = false;
					working [25].GetComponent<UnityEngine.UI.Image>().color = Color.white;
					Models.testSoundWork = true;
					working [30].SetActive (false);
					working[31].SetActive(true);
					working [1].SetActive (false);
					working [2].SetActive (true);
				}else if(isKey)
				{
					working [25].GetComponent<UnityEngine.UI.Image>().color = Color.white;
					Models.testSoundNo = true;
					isKey = false;
				}

				if (hit.collider.gameObject == working[31]) 
				{ 
					Models.testSoundWork = true;
					working [31].SetActive (false);
					working [30].SetActive (true);
					working [2].SetActive (false);
					working [1].SetActive (true);
					working [0].transform.position = new Vector3 (-176.6f, 35.9f, 58.1f);
					working [5].transform.rotation = working[6].transform.rotation;
					working [0].transform.rotation = new Quaternion (0f, 180f, 0f, 0f);
				}
				// Both items target working[32]. Arming one leaves the other armed, so one click
				// there can use both and add 2 to step.
				if (hit.collider.gameObject == working[32] && isBanka) 
				{ 
					working [27].SetActive (false);
					isBanka = false;
					Models.testSoundWork = true;
					step++;

				}else if(isBanka)
				{
					working [27].GetComponent<UnityEngine.UI.Image>().color = Color.white;
					Models.testSoundNo = true;
					isBanka = false;
				}
				if (hit.collider.gameObject == working[32] && isLeika) 
				{ 
					working [29].SetActive (false);
					isLeika = false;
					Models.testSoundWork = true;
					step++;
				}else if(isLeika)
				{
					working [29].GetComponent<UnityEngine.UI.Image>().color = Color.white;
					Models.testSoundNo = true;
					isLeika = false;
				}
			} 
		}
		// Raising step to 3 keeps this from running again.
		if (step == 2) {
			working [33].transform.position = new Vector3 (-214.3997f, 63.55f, 4.53f);
			step++;
		}
		// While working[4] or working[31] is shown, the character is pinned at a fixed point each
		// frame, after the movement above.
		if (working [4].activeInHierarchy) {
			working [0].transform.position = new Vector3 (-62.7f, 35.9f, -50.4f);
		}
		if (working [31].activeInHierarchy) {
			working [0].transform.position = new Vector3 (-155.6f, 35.9f, -29.1f);
		}
		// Six flips made after slot 19 appeared swap slot 22 for slot 23. Raising clicks to 7 makes
		// the swap happen only once.
		if (working [19].activeInHierarchy && clicks == 6) {
			working [22].SetActive (false);
			working [23].SetActive (true);
			clicks++;
		}
		// If any of the three goes off, timer drops to -1 and vods clears, so turning them all on
		// again restarts the count from 30.
		if (working [14].activeInHierarchy && working [16].activeInHierarchy && working [18].activeInHierarchy) {
			if (!vods) {
				timer = 30f;
				vods = true;
			}

		} else {
			vods = false;
			timer = -1f;
		}
	}
	/// <summary>
	/// Arms the key for the next click that hits a collider.
	/// </summary>
	public void btn_key()
	{
		working [25].GetComponent<UnityEngine.UI.Image>().color = Color.green;
		this.isKey = true;
	}
	public void btn_banka()
	{
		working [27].GetComponent<UnityEngine.UI.Image>().color = Color.green;
		this.isBanka = true;
	}
	public void btn_leika()
	{
		working [29].GetComponent<UnityEngine.UI.Image>().color = Color.green;
		this.isLeika = true;
	}
}
