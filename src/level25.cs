/*
 * Runs a multi-room puzzle scene in which each levels entry is one room, and clicks on working
 * objects deactivate one room and activate another. Puzzles sit in levels[2] (rotating tiles),
 * levels[3] and levels[4] (two-click swaps), levels[6] (tagged buttons) and levels[7] (four
 * switches). Click handlers set timer, and when it runs into its last 0.05 s Update acts on
 * whichever room is active, revealing rewards, resetting puzzle parts or raising
 * Models.testSoundCraft. The golden object is saved under goldModels9, and each frame the saved
 * volume and Models.GActive flags are applied.
 */
using UnityEngine;

public class level25 : MonoBehaviour {

	public GameObject golden;
	public ParticleSystem gps;
	public AudioSource gas;

	public GameObject[] images = new GameObject[2];

	/// <summary>
	/// Every object tagged but, cached on the first entry to levels[6] and reactivated by the
	/// Update window.
	/// </summary>
	public GameObject[] buttons;
	public GameObject[] working = new GameObject[30];
	public GameObject[] workingLevel2 = new GameObject[40];
	public GameObject[] levels = new GameObject[8];


	private float timer;
	/// <summary>
	/// Count of levels[2] tiles at their target angle, recomputed from 0 on each click of
	/// working[7]; 34 means every checked tile is right.
	/// </summary>
	public int testLevel2;

	/// <summary>
	/// Two-click swap states for the levels[3] and levels[4] puzzles: 0 waits for a piece to lift,
	/// 1 has one lifted, 2 means a swap just finished.
	/// </summary>
	private int isClick;
	private int isClick2;

	void Start () {

		if (PlayerPrefs.GetInt("Conts") == 1) {
			SaveLoad.testLoad = false;
			SaveLoad.testLoad = true;
			PlayerPrefs.SetInt("Conts", 0);
			Debug.Log("LOAD");
		} else{
			SaveLoad.testSave = true;
			Debug.Log("NEW");
		}

		
	}
		
	void LateUpdate () {
		

	}


	private bool testB;
	void Update () {

		if (PlayerPrefs.GetInt("goldModels9")==1) {
			golden.SetActive(false);
		}

		// The countdown only runs between 0 and 10, which covers every value the click handlers
		// assign, the largest being 5.
		if (timer<=10f & timer>=0f) {
			timer -= Time.deltaTime;
			// A slow frame that would step past the whole window stops on 0, so the window still runs.
			if (timer < 0f && timer + Time.deltaTime > 0.05f) timer = 0f;

		}
		if (timer<=0.05f & timer>=0f)
		{

			// A click on working[0] hides working[1] and sets 5 s, so it reappears about 5 s
			// later.
			if ( levels [0].activeInHierarchy) {
				working [1].SetActive(true);
			}

			// working[7] hides itself when clicked and sets 1 s, so it comes back a second after
			// each check.
			if (levels [2].activeInHierarchy) {
				working [7].SetActive(true);

				// 34 is the number of rotation checks below that must all match, so the result of
				// the last check is reused here.
				if (testLevel2 == 34) {
					Models.testSoundCraft = true;
				}

			}

			if (levels [3].activeInHierarchy) {
				Models.testSoundCraft = true;

				working [22].transform.position = new Vector3(0f, 21f, 0f);
			}

			if (levels [4].activeInHierarchy) {
				Models.testSoundCraft = true;
			}

			// Each button click restarts a 2 s countdown; when it runs out every cached button is
			// shown again, so hidden ones return 2 s after the last click.
			if (levels [6].activeInHierarchy) {
				foreach (GameObject button in buttons) {
					button.SetActive (true);
				}

				// working[46] appears when the buttons are solved, so this runs 3.1 s after that.
				if (working [46].activeInHierarchy) {
					Models.testSoundCraft = true;
					working [47].transform.position = new Vector3(0f, 21f, 0f);
				}
			}

			// The lit markers go out about a second after the last switch click.
			if (levels [7].activeInHierarchy) {
				working [54].SetActive (false);
				working [55].SetActive (false);
				working [56].SetActive (false);
				working [57].SetActive (false);
			}
		}







		AudioListener.volume = PlayerPrefs.GetFloat ("Volume");





		for (int i = 0; i < Models.GActive.Length; i++) {
			Models.objneedshow [i].SetActive (Models.GActive [i]);
			images [i].SetActive (Models.GActive [i]);
		}






		if (Input.GetMouseButtonDown (0)) {

			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;

			if (Physics.Raycast (ray, out hit, 1000.0f)) {

				// PlayerPrefs.Save writes the find to disk at once; Update then keeps the object
				// hidden.
				if (hit.collider.gameObject == golden) {
					PlayerPrefs.SetInt ("goldModels9", 1);
					PlayerPrefs.Save ();
					Instantiate (gps, hit.collider.gameObject.transform.position, hit.collider.gameObject.transform.rotation);
					gas.Play ();
					golden.SetActive (false);
				}


				if (hit.collider.gameObject == working [0]) {
					Models.testSoundWork = true;
					working [1].SetActive (false);
					timer = 5f;
				}
				if (hit.collider.gameObject == working [2]) {
					Models.testSoundWork = true;
					working [2].SetActive (false);
				}

				// Room changes: each deactivates the current levels entry and activates the next
				// or previous one.
				if (hit.collider.gameObject == working [3]) {
					Models.testSoundWork = true;
					levels [0].SetActive (false);
					levels [1].SetActive (true);
				}
				if (hit.collider.gameObject == working [4]) {
					Models.testSoundWork = true;
					levels [1].SetActive (false);
					levels [2].SetActive (true);

					// working[38] is put back to the same point whenever levels[2] or levels[5] is
					// entered.
					working [38].transform.position = new Vector3(-25f, 32f, 36f);
				}
				if (hit.collider.gameObject == working [5]) {
					Models.testSoundWork = true;
					levels [2].SetActive (false);
					levels [1].SetActive (true);
				}


			



				// Each click turns a tile a quarter turn about y, so its eulerAngles.y cycles 90,
				// 180, 270, 0.
				if (hit.collider.gameObject.tag == "10Red" && levels [2].activeInHierarchy) {
					Models.testSoundWork = true;
					hit.collider.gameObject.transform.Rotate (0f, 90f, 0f);
				}
				if (hit.collider.gameObject == working [7]) {
					Models.testSoundWork = true;
					working [7].SetActive (false);
					timer = 1f;


					testLevel2 = 0;
					
					// eulerAngles read back from the turned rotation can be slightly off a whole
					// angle, so each is rounded, and a tile that has turned four times may read
					// 360: % 360 counts it as 0.
					if (Mathf.Round (workingLevel2 [0].transform.rotation.eulerAngles.y) % 360f == 0f) {
						testLevel2++;
					}

					if (Mathf.Round (workingLevel2 [3].transform.rotation.eulerAngles.y) % 360f == 180f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [4].transform.rotation.eulerAngles.y) % 360f == 90f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [5].transform.rotation.eulerAngles.y) % 360f == 270f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [6].transform.rotation.eulerAngles.y) % 360f == 180f) {
						testLevel2++;
					}

					if (Mathf.Round (workingLevel2 [8].transform.rotation.eulerAngles.y) % 360f == 180f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [9].transform.rotation.eulerAngles.y) % 360f == 90f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [10].transform.rotation.eulerAngles.y) % 360f == 0f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [11].transform.rotation.eulerAngles.y) % 360f == 180f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [12].transform.rotation.eulerAngles.y) % 360f == 270f) {
						testLevel2++;
					}

					if (Mathf.Round (workingLevel2 [13].transform.rotation.eulerAngles.y) % 360f == 90f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [14].transform.rotation.eulerAngles.y) % 360f == 0f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [15].transform.rotation.eulerAngles.y) % 360f == 270f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [16].transform.rotation.eulerAngles.y) % 360f == 180f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [17].transform.rotation.eulerAngles.y) % 360f == 0f) {
						testLevel2++;
					}

					if (Mathf.Round (workingLevel2 [21].transform.rotation.eulerAngles.y) % 360f == 0f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [22].transform.rotation.eulerAngles.y) % 360f == 90f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [23].transform.rotation.eulerAngles.y) % 360f == 0f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [24].transform.rotation.eulerAngles.y) % 360f == 90f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [25].transform.rotation.eulerAngles.y) % 360f == 270f) {
						testLevel2++;
					}

					if (Mathf.Round (workingLevel2 [27].transform.rotation.eulerAngles.y) % 360f == 180f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [28].transform.rotation.eulerAngles.y) % 360f == 180f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [29].transform.rotation.eulerAngles.y) % 360f == 180f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [30].transform.rotation.eulerAngles.y) % 360f == 90f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [31].transform.rotation.eulerAngles.y) % 360f == 270f) {
						testLevel2++;
					}

					if (Mathf.Round (workingLevel2 [32].transform.rotation.eulerAngles.y) % 360f == 90f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [33].transform.rotation.eulerAngles.y) % 360f == 270f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [34].transform.rotation.eulerAngles.y) % 360f == 90f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [35].transform.rotation.eulerAngles.y) % 360f == 180f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [36].transform.rotation.eulerAngles.y) % 360f == 270f) {
						testLevel2++;
					}

					if (Mathf.Round (workingLevel2 [37].transform.rotation.eulerAngles.y) % 360f == 90f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [38].transform.rotation.eulerAngles.y) % 360f == 0f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [39].transform.rotation.eulerAngles.y) % 360f == 180f) {
						testLevel2++;
					}
					if (Mathf.Round (workingLevel2 [40].transform.rotation.eulerAngles.y) % 360f == 0f) {
						testLevel2++;
					}

					// 34 is the number of tiles tested above. Indices 1, 2, 7, 18 to 20 and 26 are
					// not checked.
					if (levels [2].activeInHierarchy && testLevel2 == 34) {
						Models.testSoundCraft = true;
						working [8].SetActive (true);
				
					}

				}



				if (hit.collider.gameObject == working [8]) {
					Models.testSoundWork = true;
					levels [2].SetActive (false);
					levels [3].SetActive (true);
				}

				if (hit.collider.gameObject == working [9]) {
					Models.testSoundWork = true;
					levels [3].SetActive (false);
					levels [2].SetActive (true);
					working [38].transform.position = new Vector3(-25f, 32f, 36f);
				}




		

				//новая головоломка
				if (hit.collider.gameObject.tag == "10Red" && levels [3].activeInHierarchy) {

					// State 2 is tested first and state 0 last: a click after a finished swap
					// resets to 0 and lifts the clicked piece in that same click, while the swap
					// click itself leaves state 2 and so does not also lift the piece it hit.
					if (isClick == 2) {
						isClick = 0;
					}
					if (isClick == 1) {
						Models.testSoundWork = true;
						// Each piece among working[10] to [18] whose z equals working[19]'s z goes
						// to the clicked piece's position, and the clicked piece goes to the spot
						// saved in working[20]. Example: lifted from (30, 66, z), clicked at (0,
						// 66, z), they end at (0, 66, z) and (30, 66, z).
						for (int i =10; i <= 18; i++) {
							if (working [i].transform.position.z == working [19].transform.position.z) {
								working [i].transform.position = hit.collider.gameObject.transform.position;
								hit.collider.gameObject.transform.position = working [20].transform.position;
								// Its collider was disabled on lifting so the second click could
								// reach another piece; it is enabled again once placed.
								working [i].GetComponent<MeshCollider> ().enabled = true;
							}
						}
						isClick = 2;

						// Solved when working[10] to [18] fill a 3 by 3 grid in order, x 30, 0,
						// -30 across and y 66, 36, 6 down. Positions are only copied between
						// pieces here, never computed, so exact comparison can match. Solving
						// shows working[21] and sets 3.1 s.
						if (working [10].transform.position.x == 30f) {
							if (working [10].transform.position.y == 66f) {
								if (working [11].transform.position.x == 0f) {
									if (working [11].transform.position.y == 66f) {
										if (working [12].transform.position.x == -30f) {
											if (working [12].transform.position.y == 66f) {
												if (working [13].transform.position.x == 30f) {
													if (working [13].transform.position.y == 36f) {
														if (working [14].transform.position.x == 0f) {
															if (working [14].transform.position.y == 36f) {
																if (working [15].transform.position.x == -30f) {
																	if (working [15].transform.position.y == 36f) {
																		if (working [16].transform.position.x == 30f) {
																			if (working [16].transform.position.y == 6f) {
																				if (working [17].transform.position.x == 0f) {
																					if (working [17].transform.position.y == 6f) {
																						if (working [18].transform.position.x == -30f) {
																							if (working [18].transform.position.y == 6f) {
																								working [21].SetActive (true);
																								timer = 3.1f;

																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
					// First click: saves the piece's spot in working[20], raises it 3 on z and
					// disables its collider.
					if (isClick == 0) {
						Models.testSoundWork = true;
						working [20].transform.position = hit.collider.gameObject.transform.position;
						hit.collider.gameObject.transform.position = new Vector3 (hit.collider.gameObject.transform.position.x, hit.collider.gameObject.transform.position.y, hit.collider.gameObject.transform.position.z + 3f);
						hit.collider.gameObject.GetComponent<MeshCollider> ().enabled = false;
						isClick = 1;

					}
				}

				if (hit.collider.gameObject == working [23]) {
					Models.testSoundWork = true;
					working [23].SetActive(false);
					working [24].SetActive (true);
				}
				if (hit.collider.gameObject == working [24]) {
					Models.testSoundWork = true;
					levels [1].SetActive (false);
					levels [4].SetActive (true);
				}
				if (hit.collider.gameObject == working [25]) {
					Models.testSoundWork = true;
					levels [4].SetActive (false);
					levels [1].SetActive (true);
				}

				//новая головоломка
				if (hit.collider.gameObject.tag == "10Red" && levels [4].activeInHierarchy) {

					// Same two-click swap as in levels[3], using isClick2, a lift on y instead of
					// z, working[35] to find the lifted piece and working[36] to hold its spot.
					if (isClick2 == 2) {
						isClick2 = 0;
					}
					if (isClick2 == 1) {
						Models.testSoundWork = true;
						for (int i =26; i <= 34; i++) {
							if (working [i].transform.position.y == working [35].transform.position.y) {
								working [i].transform.position = hit.collider.gameObject.transform.position;
								hit.collider.gameObject.transform.position = working [36].transform.position;
								working [i].GetComponent<MeshCollider> ().enabled = true;
							}
						}
						isClick2 = 2;

						// Target layout by z row: working[34], [29], [33] at -25.5; [28], [26],
						// [31] at 4.5; [30], [27], [32] at 34.5, each row at x 27.5, -1.5, -29.5.
						// Solving shows working[37] and sets 0.1 s, so the craft sound follows
						// almost at once.
						if (working [34].transform.position.x == 27.5) {
							if (working [34].transform.position.z == -25.5) {
								if (working [29].transform.position.x == -1.5) {
									if (working [29].transform.position.z == -25.5) {
										if (working [33].transform.position.x == -29.5) {
											if (working [33].transform.position.z == -25.5) {
												if (working [28].transform.position.x == 27.5) {
													if (working [28].transform.position.z == 4.5) {
														if (working [26].transform.position.x == -1.5) {
															if (working [26].transform.position.z == 4.5) {
																if (working [31].transform.position.x == -29.5) {
																	if (working [31].transform.position.z == 4.5) {
																		if (working [30].transform.position.x == 27.5) {
																			if (working [30].transform.position.z == 34.5) {
																				if (working [27].transform.position.x == -1.5) {
																					if (working [27].transform.position.z == 34.5) {
																						if (working [32].transform.position.x == -29.5) {
																							if (working [32].transform.position.z == 34.5) {
																								working [37].SetActive (true);
																								timer = 0.1f;
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
					if (isClick2 == 0) {
						Models.testSoundWork = true;
						working [36].transform.position = hit.collider.gameObject.transform.position;
						hit.collider.gameObject.transform.position = new Vector3 (hit.collider.gameObject.transform.position.x, hit.collider.gameObject.transform.position.y+3f, hit.collider.gameObject.transform.position.z);
						hit.collider.gameObject.GetComponent<MeshCollider> ().enabled = false;
						isClick2 = 1;

					}
				}
				if (hit.collider.gameObject == working [37]) {
					Models.testSoundWork = true;
					levels [4].SetActive (false);
					levels [5].SetActive (true);
					working [38].transform.position = new Vector3(-25f, 32f, 36f);
				}

				if (hit.collider.gameObject == working [41]) {
					Models.testSoundWork = true;
					levels [5].SetActive (false);
					levels [4].SetActive (true);
					working [38].transform.position = new Vector3(-25f, 32f, 36f);
				}

				if (hit.collider.gameObject == working [39]) {
					Models.testSoundWork = true;
					working [39].SetActive (false);
					working [40].SetActive (true);
				}

				if (hit.collider.gameObject == working [40]) {
					Models.testSoundWork = true;
					levels [4].SetActive (false);
					levels [6].SetActive (true);
					// GameObject.FindGameObjectsWithTag finds only active objects, so the search
					// runs once, on first entry, while every button is still shown.
					if (!testB) {
						buttons = GameObject.FindGameObjectsWithTag ("but");
						testB = true;
					}
				}

				if (hit.collider.gameObject == working [42]) {
					Models.testSoundWork = true;
					levels [6].SetActive (false);
					levels [4].SetActive (true);
				}
				// Buttons stop responding once working[46] is shown. Each click hides the button
				// and restarts the 2 s countdown; if working[43], [44] and [45] are then all
				// inactive, working[46] is shown and 3.1 s set instead.
				if (hit.collider.gameObject.tag == "but" && levels[6].activeInHierarchy && !working [46].activeInHierarchy) {
					Models.testSoundWork = true;
					//обработка нажатия кнопок
					hit.collider.gameObject.SetActive (false);
					timer = 2f;
					if (!working [43].activeInHierarchy && !working [44].activeInHierarchy && !working [45].activeInHierarchy) {
						working [46].SetActive (true);
						timer = 3.1f;
					}
				}

				if (hit.collider.gameObject == working [48]) {
					Models.testSoundWork = true;
					working [48].SetActive (false);
					working [49].SetActive (true);
				}

				if (hit.collider.gameObject == working [49]) {
					Models.testSoundWork = true;
					levels [1].SetActive (false);
					levels [7].SetActive (true);
				}

				// Each switch shows its own marker and restarts the 1 s countdown, so all four
				// must be clicked less than about a second apart.
				if (hit.collider.gameObject == working [50]) {
					Models.testSoundWork = true;
					working [54].SetActive (true);
					timer = 1f;
				}
				if (hit.collider.gameObject == working [51]) {
					Models.testSoundWork = true;
					working [55].SetActive (true);
					timer = 1f;
				}
				if (hit.collider.gameObject == working [52]) {
					Models.testSoundWork = true;
					working [56].SetActive (true);
					timer = 1f;
				}
				if (hit.collider.gameObject == working [53]) {
					Models.testSoundWork = true;
					working [57].SetActive (true);
					timer = 1f;
				}
			}
		}



		// Checked every frame. Example: switches clicked at 0, 0.5, 0.9 and 1.3 s keep the
		// countdown from expiring, so all four show together at 1.3 s and this fires on each frame
		// until the window hides them.
		if (working [54].activeInHierarchy && working [55].activeInHierarchy && working [56].activeInHierarchy && working [57].activeInHierarchy) {
			working [58].GetComponent<Animator> ().enabled = true;
			working [59].transform.position = new Vector3(0.7f, 3.5f, -48.7f);
			Models.testSoundCraft = true;
		}


	}














	}
