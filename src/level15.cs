/*
 * Runs one puzzle room in which left clicks on scene objects pick items up, reveal inventory
 * icons, use a selected item on a target and open doors. Start sends either a load or a save
 * request to SaveLoad, depending on the PlayerPrefs "Conts" flag. The btn_ methods tint an icon
 * green and set isKey, isKamen or isShit. The next left click that hits a collider consumes that
 * flag: it either uses the item on its matching target or clears the selection with a refusal
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class level15 : MonoBehaviour {
	public float MouseX;
	public float MouseY;
	public GameObject lightObj;
	bool isKey;
	bool isKamen;
	bool isShit;
	/// <summary>
	/// Count of working[0..2] pieces picked up but not yet placed, shown in working[4]'s Text each
	/// frame. Three pickups make it 3, and three placements bring it back to 0.
	/// </summary>
	int shit;

	public GameObject[] working = new GameObject[30];
	public GameObject[] images = new GameObject[3];

	public float offsetDistance = 0.25f;

	void Start(){

		// A value of 1 requests a load and is reset to 0 here, so a later Start with the flag
		// still 0 requests a save instead.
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
	void LateUpdate(){

	}
	void Update () {
		working [4].GetComponent<Text> ().text = shit.ToString ();
		RaycastHit hit;
		MouseX = Input.mousePosition.x;
		MouseY = Input.mousePosition.y;
		Physics.Raycast(Camera.main.ScreenPointToRay( Input.mousePosition), out hit );
		// Lifts the hit point off the surface along its normal, then raises it by 100.5. A hit at
		// (10, 0, 5) on an upward-facing floor gives (10, 100.75, 5).
		Vector3 objPosition = hit.point + hit.normal * offsetDistance;
		objPosition.y += 100.5f;
		// Holding the right mouse button leaves the light where it is.
		if (!Input.GetMouseButton (1)) {
			lightObj.transform.position = objPosition;
		}
		AudioListener.volume = PlayerPrefs.GetFloat ("Volume");
		// The same index i is used in Models.objneedshow and images, so both need at least
		// Models.GActive.Length entries; images is sized for 3.
		for (int i = 0; i < Models.GActive.Length; i++) {
			Models.objneedshow [i].SetActive (Models.GActive [i]);
			images [i].SetActive (Models.GActive [i]);;
		}
		if (Input.GetMouseButtonDown (0)) {
			//! Тута раскидываються кирпичи по комнате
			Ray myRay = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit3;
			// The selection flags below are consumed only when this ray hits a collider within
			// 1000 units, so a click on empty space keeps the selected item.
			if (Physics.Raycast (myRay, out hit3, 1000)) {
				if (hit3.collider.gameObject == working [0]) {
					Models.testSoundWork = true;
					working [0].SetActive (false);
					working [3].SetActive (true);
					shit += 1;
				}
				if (hit3.collider.gameObject == working [1]) {
					Models.testSoundWork = true;
					working [1].SetActive (false);
					working [3].SetActive (true);
					shit += 1;
				}
				if (hit3.collider.gameObject == working [2]) {
					Models.testSoundWork = true;
					working [2].SetActive (false);
					working [3].SetActive (true);
					shit += 1;
				}
				/////! Конец

				if (hit3.collider.gameObject == working [5]) {
					Models.testSoundWork = true;
					working [5].SetActive (false);
					working [6].SetActive (true);
				}

				if (hit3.collider.gameObject == working [7]) {
					Models.testSoundWork = true;
					working [7].SetActive (false);
					working [8].SetActive (true);
				}

				//Крейфт ..........................
				if (hit3.collider.gameObject == working [9] && isKey) {
					Models.testSoundWork = true;
					working [9].SetActive (false);
					working [6].SetActive (false);
					isKey = false;
					working [10].SetActive (true);
				} else if (isKey) {
					working [6].GetComponent<Image> ().color = Color.white;
					Models.testSoundNo = true;
					isKey = false;
				}
				if (hit3.collider.gameObject == working [11] && isKamen) {
					Models.testSoundWork = true;
					working [11].SetActive (false);
					working [8].SetActive (false);
					isKamen = false;
					working [12].SetActive (true);
				} else if (isKamen) {
					working [8].GetComponent<Image>().color = Color.white;
					Models.testSoundNo = true;
					isKamen = false;
				}
				// The else-if chain lets one click place at most one piece, on whichever of
				// working[13], [15] or [17] was hit, revealing 14, 16 or 18 in turn.
				if (hit3.collider.gameObject == working [13] && isShit) {
					Models.testSoundWork = true;
					working [13].SetActive (false);
					isShit = false;
					working [3].GetComponent<Image> ().color = Color.white;
					shit -= 1;
					working [14].SetActive (true);
				} else if (hit3.collider.gameObject == working [15] && isShit) {
					Models.testSoundWork = true;
					working [15].SetActive (false);
					isShit = false;
					working [3].GetComponent<Image> ().color = Color.white;
					shit -= 1;
					working [16].SetActive (true);
				} else if (hit3.collider.gameObject == working [17] && isShit) {
					Models.testSoundWork = true;
					working [17].SetActive (false);
					isShit = false;
					working [3].GetComponent<Image> ().color = Color.white;
					shit -= 1;
					working [18].SetActive (true);
				} else if (isShit) {
					working [3].GetComponent<Image> ().color = Color.white;
					Models.testSoundNo = true;
					isShit = false;
				}

				/////! Открытие дверей
				if (hit3.collider.gameObject == working [20]) {
					Models.testSoundWork = true;
					working [20].SetActive (false);
				}
				if (hit3.collider.gameObject == working [21]) {
					Models.testSoundWork = true;
					working [21].SetActive (false);
				}
				if (hit3.collider.gameObject == working [22]) {
					Models.testSoundWork = true;
					working [22].SetActive (false);
				}
				if (hit3.collider.gameObject == working [23]) {
					Models.testSoundWork = true;
					working [23].SetActive (false);
				}
				if (hit3.collider.gameObject == working [24]) {
					Models.testSoundWork = true;
					working [24].SetActive (false);
				}
				if (hit3.collider.gameObject == working [25]) {
					Models.testSoundWork = true;
					working [25].SetActive (false);
				}
				if (hit3.collider.gameObject == working [26]) {
					Models.testSoundWork = true;
					working [26].SetActive (false);
				}
				if (hit3.collider.gameObject == working [27]) {
					Models.testSoundWork = true;
					working [27].SetActive (false);
				}
			}
		}
		/////! Конец
		//Открытие пола
		if (working [14].activeInHierarchy && working [16].activeInHierarchy && working [18].activeInHierarchy && !working [19].activeInHierarchy) {
			working [19].SetActive (true);
		}

		// This is also true before any pickup, which keeps the working[3] icon hidden until the
		// first piece is taken.
		if (shit == 0) {
			working [3].SetActive (false);
		}
	}
	/////! Button
	public void btn_key(){
		working [6].GetComponent<Image> ().color = Color.green;
		isKey = true;
	}
	public void btn_kamen(){
		working [8].GetComponent<Image> ().color = Color.green;
		isKamen = true;
	}
	public void btn_shit(){
		working [3].GetComponent<Image> ().color = Color.green;
		isShit = true;
	}
}
