/*
 * Runs a click-driven puzzle level in which every change happens on a left click that hits a
 * collider. Inventory buttons tint an icon green and raise a flag; the next hit either applies the
 * item to its target or tints the icon white and plays the refusal sound. Five pairs from
 * working[12] to working[21] act as two-state switches. After every hit, the blockers working[22]
 * and working[23] are shown or hidden from those switches and the placed lids. A golden object can
 * be collected, and that is remembered in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class level8 : MonoBehaviour
{		
	/// <summary>
	/// Collectible; once clicked, the goldModels3 key keeps it hidden on every later frame and
	/// visit.
	/// </summary>
	public GameObject golden;
	public GameObject[] working = new GameObject[30];
	public GameObject[] images = new GameObject[3];
	/// <summary>
	/// Effect spawned at golden's position when it is collected.
	/// </summary>
	public ParticleSystem gps;
	public AudioSource gas;
	
	private int testGoldAll=0;

	private bool  isTopor, isVedro, isVedro2, isKrishka;
	
	// Use this for initialization
	private void Start ()
	{
		if (PlayerPrefs.GetInt("Conts") == 1)
		{
  			SaveLoad.testLoad = false;
			SaveLoad.testLoad = true;
			PlayerPrefs.SetInt("Conts", 0);
			Debug.Log("LOAD");
		}
		else
		{
			SaveLoad.testSave = true;
			Debug.Log("NEW");
		}
	}
	
	// Update is called once per frame
	private void Update ()
	{
		// Checked every frame, so a collect saved on an earlier visit hides golden right away.
		if(PlayerPrefs.GetInt("goldModels3") == 1)       golden.SetActive(false);

		AudioListener.volume = PlayerPrefs.GetFloat("Volume");
		for(int i = 0; i < Models.GActive.Length; i++)
		{
			Models.objneedshow[i].SetActive( Models.GActive[i]);
			images[i].SetActive( Models.GActive[i]);
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
		
			if(Physics.Raycast (ray, out hit, 1000))
			{
				// The key is written to disk at once, so the collect is kept even if the level is
				// left before any other save.
				if(hit.collider.gameObject ==golden)
				{
					PlayerPrefs.SetInt("goldModels3", 1);
					PlayerPrefs.Save();

					Instantiate(gps, hit.collider.gameObject.transform.position, hit.collider.gameObject.transform.rotation);
					gas.Play();
					golden.SetActive(false);
				}
				if(hit.collider.gameObject == working[0])
				{
					Models.testSoundWork = true;
					working[0].SetActive(false);
					working[1].SetActive(true);
				}
				if(hit.collider.gameObject == working[3])
				{
					Models.testSoundWork = true;
					working[3].SetActive(false);
					working[4].SetActive(true);
				}
				if(hit.collider.gameObject == working[5])
				{
					Models.testSoundWork = true;
					working[5].SetActive(false);
					working[6].SetActive(true);
				}
				
				// Using the bucket on working[7] replaces icon working[1] with working[2] and
				// working[7] with working[8].
				if(hit.collider.gameObject == working[7] && isVedro == true)
				{
					isVedro = false;
					Models.testSoundWork = true;
					working[7].SetActive(false);
					working[1].SetActive(false);
					working[8].SetActive(true);
					working[2].SetActive(true);
				}
				else
				{
					if( isVedro == true)
					{
						working[1].GetComponent<Image>().color = Color.white;
						Models.testSoundNo = true;
						isVedro = false;
					}
				}
				
				// working[2] is used up on working[9]; nothing new is shown.
				if(hit.collider.gameObject == working[9] && isVedro2 == true)
				{
					isVedro2 = false;
					working[2].GetComponent<Image>().color = Color.white;
					Models.testSoundWork = true;
					working[9].SetActive(false);
					working[2].SetActive(false);
				}
				else
				{
					if( isVedro2 == true)
					{																						
						working[2].GetComponent<Image>().color = Color.white;
						Models.testSoundNo = true;
						isVedro2 = false;
					}
				}
				
				if(hit.collider.gameObject == working[10] && isTopor == true)
				{
					isTopor = false;
					working[4].GetComponent<Image>().color = Color.white;
					Models.testSoundWork = true;
					working[10].SetActive(false);
					working[11].SetActive(true);
				}
				else
				{
					if( isTopor == true)
					{
						working[4].GetComponent<Image>().color = Color.white;
						Models.testSoundNo = true;
						isTopor = false;
					}
				}
				
				// Each pair flips on a click. The test compares the hit object, not which one is
				// active, so activating working[13] here does not let the next check flip it
				// straight back on the same click.
				if(hit.collider.gameObject == working[12])
				{
					Models.testSoundWork = true;
					working[12].SetActive(false);
					working[13].SetActive(true);
				}
				if(hit.collider.gameObject == working[13])
				{
					Models.testSoundWork = true;
					working[13].SetActive(false);
					working[12].SetActive(true);
				}
				
				
				if(hit.collider.gameObject == working[14])
				{
					Models.testSoundWork = true;
					working[14].SetActive(false);
					working[15].SetActive(true);
				}
				if(hit.collider.gameObject == working[15])
				{
					Models.testSoundWork = true;
					working[15].SetActive(false);
					working[14].SetActive(true);
				}
				
				
				if(hit.collider.gameObject == working[16])
				{
					Models.testSoundWork = true;
					working[16].SetActive(false);
					working[17].SetActive(true);
				}
				if(hit.collider.gameObject == working[17])
				{
					Models.testSoundWork = true;
					working[17].SetActive(false);
					working[16].SetActive(true);
				}
				
				
				if(hit.collider.gameObject == working[18])
				{
					Models.testSoundWork = true;
					working[18].SetActive(false);
					working[19].SetActive(true);
				}
				if(hit.collider.gameObject == working[19])
				{
					Models.testSoundWork = true;
					working[19].SetActive(false);
					working[18].SetActive(true);
				}
				
				if(hit.collider.gameObject == working[20])
				{
					Models.testSoundWork = true;
					working[20].SetActive(false);
					working[21].SetActive(true);
				}
				if(hit.collider.gameObject == working[21])
				{
					Models.testSoundWork = true;
					working[21].SetActive(false);
					working[20].SetActive(true);
				}
				
				// Clicking working[29] gives the lid icon working[6] back.
				if(hit.collider.gameObject == working[29])
				{
					Models.testSoundWork = true;
					working[29].SetActive(false);
					working[6].SetActive(true);
				}
				
				// working[22] blocks the lid target working[24]. It is hidden while working[21],
				// working[12] and working[14] are all shown. Otherwise it is shown again unless
				// the lid working[27] is in place. Example: switches at 21, 12 and 14 hide it, and
				// flipping 21 back to 20 brings it back.
				if ((working[21].activeInHierarchy) && (working[12].activeInHierarchy) && (working[14].activeInHierarchy)) 
				{
					if (working [22].activeInHierarchy) 
					{
						working [22].SetActive (false);
					}
				} 
				else
					if (((working [27].activeInHierarchy) != true) && ((working [22].activeInHierarchy) != true)) 
				{
					working [22].SetActive (true);
				}
				
				// working[23] blocks working[25] the same way: hidden while working[16] and
				// working[18] are shown and working[32] is not. Once working[32] is shown, neither
				// branch touches it.
				if ((working[16].activeInHierarchy) && (working[18].activeInHierarchy) && ((working[32].activeInHierarchy) == false)) 
				{
					if (working [23].activeInHierarchy) 
					{
						working [23].SetActive (false);
					}
				} 
				else
					if (((working [32].activeInHierarchy) != true) && ((working [23].activeInHierarchy) != true)) 
				{
					working [23].SetActive (true);
				}
				
				// Both tests read working[22] and working[23] as just recomputed on this click, so
				// the lid only fits a target whose blocker is hidden.
				if((hit.collider.gameObject == working[24]) && (isKrishka == true) && ((working[22].activeInHierarchy) == false))
				{
					isKrishka = false;
					working[6].GetComponent<Image>().color = Color.white;
					Models.testSoundWork = true;
					working[6].SetActive(false);
					working[27].SetActive(true);
				}
				else  if((hit.collider.gameObject == working[25]) && (isKrishka == true) && ((working[23].activeInHierarchy) == false))
				{
					isKrishka = false;
					working[6].GetComponent<Image>().color = Color.white;
					Models.testSoundWork = true;
					working[6].SetActive(false);
					working[28].SetActive(true);
				}
				else
				{
					if( isKrishka == true)
					{
						working[6].GetComponent<Image>().color = Color.white;
						Models.testSoundNo = true;
						isKrishka = false;
					}
				}
				
				
				
				
				// With the lid at working[27], flipping working[21] back to working[20] takes it
				// off again: it shows as working[29], which returns it to the inventory, and
				// working[22] reappears.
				if ((working[20].activeInHierarchy) && (working[12].activeInHierarchy) && (working[14].activeInHierarchy) && (working[27].activeInHierarchy) && ((working[22].activeInHierarchy) == false)) 
				{
					working [27].SetActive (false);
					working [29].SetActive (true);
					working [22].SetActive (true);	
				} 
				
				// With the lid at working[28], moving a switch so that working[23] reappears
				// finishes this side. working[32] shows, working[31] is swapped for working[30],
				// working[33] shows and working[35] moves.
				if ((working[23].activeInHierarchy) && (working[28].activeInHierarchy) && ((working[32].activeInHierarchy) == false)) 
				{
					working [23].SetActive (false);
					working [28].SetActive (false);
					working [32].SetActive (true);	
					working [31].SetActive (false);
					working [30].SetActive (true);
					working [33].SetActive (true);	
					working [35].transform.position = new Vector3 (-104.8f, 5.9f, 17.3f);	
				}
				
				// working[34] is shown exactly while at least one blocker is shown.
				if (((working[22].activeInHierarchy) != true) && ((working[23].activeInHierarchy) != true)) 
				{
					working [34].SetActive (false);
				} 
				else {working [34].SetActive (true);}
			}
		}
	}

	public void btn_topor()
	{
		working[4].GetComponent<Image>().color = Color.green;
		isTopor = true;
	}
	public void btn_vedro()
	{
		working[1].GetComponent<Image>().color = Color.green;
		isVedro = true;
	}
	public void btn_vedro2()
	{
		working[2].GetComponent<Image>().color = Color.green;
		isVedro2 = true;
	}
	public void btn_krishka()
	{
		working[6].GetComponent<Image>().color = Color.green;
		isKrishka = true;
	}
}
