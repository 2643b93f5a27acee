/*
 * Runs a click-driven puzzle level. Inventory buttons call the btn_ methods, which tint an item
 * icon green and raise a matching flag. The next left click that hits a collider then either
 * applies that item to its target or tints the icon back white and plays the refusal sound.
 * Objects and icons are reached by fixed index in working. Two recipes are combined from inventory
 * buttons alone: btn_v then btn_l, and btn_lv then btn_b. The stone count kamen rises with mining,
 * falls with each use, and is shown as text on working[37].
 */
using UnityEngine;
using UnityEngine.UI;

public class level7 : MonoBehaviour
{		
	/// <summary>
	/// Countdown in seconds for the craft window; only values from 0 to 60 are stepped, so setting
	/// it to -1 parks it.
	/// </summary>
	private float timer;
	
	/// <summary>
	/// Scene objects, item icons and targets, addressed by fixed index; working[37] holds the Text
	/// that shows kamen.
	/// </summary>
	public GameObject[] working = new GameObject[38];
	public GameObject[] images = new GameObject[2];
	
	/// <summary>
	/// Selection flags, each raised by one btn_ method; a raised flag is consumed by the next scene
	/// click whether or not that click hits its target.
	/// </summary>
	private bool isKirka,  isCep, isKam, isKey, isSvarka, b, v, l, vl, vlb;
	/// <summary>
	/// Stones held: +1 for each pickaxe hit on working[16] or working[17], -1 for each use on
	/// working[20] or working[22].
	/// </summary>
	private int  kamen = 0;
	
	/// <summary>
	/// True for about 0.95 s after btn_v or btn_lv; while either is true, scene clicks do nothing,
	/// so the second half of a recipe can be picked from the inventory without the first being
	/// cancelled.
	/// </summary>
	private bool  craft1 = false, craft2 = false;

	// Use this for initialization
	private void Start ()
	{
		// Conts set to 1 asks for a saved game: SaveLoad.testLoad is raised and Conts goes back to
		// 0, so the next start takes the new-game path unless Conts is set to 1 again.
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
		// Example: btn_v sets timer to 1; after about 0.95 s it falls into the 0 to 0.05 band
		// below, both craft flags clear, and the next frame pushes it under 0, where it stops.
		if (timer <= 60f  && timer >= 0 )
		{
			timer -= Time.deltaTime;
			// A slow frame that would step past the whole window stops on 0, so the window still runs.
			if (timer < 0f && timer + Time.deltaTime > 0.05f) timer = 0f;
		}
		
		if (timer <= 0.05f  && timer >= 0 )
		{
			craft1 = false;
			craft2 = false;
		}

		// Volume and the Models.GActive visibility are reapplied every frame; images needs at
		// least as many entries as Models.GActive.
		AudioListener.volume = PlayerPrefs.GetFloat("Volume");
		working[37].GetComponent<Text>().text = kamen.ToString();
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
				// The checks below run in this order on the same click, so a flag cleared by one
				// check is already false for the ones after it.
				if((craft1 == false) && (craft2 == false))
				{
					if(hit.collider.gameObject == working[0])
					{	
						Models.testSoundWork = true;
						working[0].SetActive(false);
						working[1].SetActive(true);
					}
					if(hit.collider.gameObject == working[2])
					{
						Models.testSoundWork = true;
						working[2].SetActive(false);
						working[3].SetActive(true);
					}
					if(hit.collider.gameObject == working[4])
					{	
						Models.testSoundWork = true;
						working[4].SetActive(false);
						working[5].SetActive(true);
					}
					if(hit.collider.gameObject == working[6])
					{
						Models.testSoundWork = true;
						working[6].SetActive(false);
						working[7].SetActive(true);
					}
					if(hit.collider.gameObject == working[8])
					{
						Models.testSoundWork = true;
						working[8].SetActive(false);
						working[9].SetActive(true);
					}
					if(hit.collider.gameObject == working[10])
					{
						Models.testSoundWork = true;
						working[10].SetActive(false);
						working[11].SetActive(true);
					}
					if(hit.collider.gameObject == working[12])
					{
						Models.testSoundWork = true;
						working[12].SetActive(false);
						working[13].SetActive(true);
					}
					// b, l, v and vl only pair with each other through the btn_ methods, so any
					// scene click cancels them.
					if(b == true)
					{
						working[9].GetComponent<Image>().color = Color.white;
						Models.testSoundNo = true;
						b = false;
					}
					if(l == true)
					{
						working[11].GetComponent<Image>().color = Color.white;
						Models.testSoundNo = true;
						l = false;
					}
					if(v == true)
					{
						working[13].GetComponent<Image>().color = Color.white;
						Models.testSoundNo = true;
						v = false;
					}
					if(vl == true)
					{
						working[14].GetComponent<Image>().color = Color.white;
						Models.testSoundNo = true;
						vl = false;
					}
					// The crafted item working[15] opens working[19] into working[20]; any other
					// scene click while it is selected cancels the selection.
					if(hit.collider.gameObject == working[19] && vlb == true )
					{
						Models.testSoundWork = true;
						working[19].SetActive(false);
						working[15].SetActive(false);
						vlb = false;
						working[20].SetActive(true);
					}
					else
					{
						if( vlb == true)
						{
							working[15].GetComponent<Image>().color = Color.white;
							Models.testSoundNo = true;
							vlb = false;
						}
					}
					// With working[29] shown, a plain click on working[20] finishes it: both hide,
					// working[31], working[33] and working[34] appear, and working[32] hides.
					if(hit.collider.gameObject == working[20] && working[29].activeInHierarchy)
					{
						Models.testSoundWork = true;
						working[29].SetActive(false);
						working[20].SetActive(false);
						working[31].SetActive(true);
						working[32].SetActive(false);
						working[33].SetActive(true);
						working[34].SetActive(true);
					}
					
					if(hit.collider.gameObject == working[21] && isCep == true)
					{
						Models.testSoundWork = true;
						working[21].SetActive(false);
						working[3].SetActive(false);
						isCep = false;
						working[22].SetActive(true);
					}
					else
					{
						if( isCep == true)
						{
							working[3].GetComponent<Image>().color = Color.white;
							Models.testSoundNo = true;
							isCep = false;
						}
					}
					
					if(hit.collider.gameObject == working[23] && isSvarka == true)
					{
						Models.testSoundWork = true;
						working[23].SetActive(false);
						working[7].SetActive(false);
						isSvarka = false;
						working[24].SetActive(true);
					}
					else
					{
						if( isSvarka == true)
						{
							working[7].GetComponent<Image>().color = Color.white;
							Models.testSoundNo = true;
							isSvarka = false;
						}
					}
					
					if(hit.collider.gameObject == working[25] && isKey == true)
					{
						Models.testSoundWork = true;
						working[25].SetActive(false);
						working[5].SetActive(false);
						isKey = false;
						working[26].SetActive(false);
						working[27].SetActive(true);
					}
					else
					{
						if( isKey == true)
						{
							working[5].GetComponent<Image>().color = Color.white;
							Models.testSoundNo = true;
							isKey = false;
						}
					}
					
					// Mining: the first pickaxe hit turns working[16] into working[17] and keeps
					// the pickaxe; the second turns working[17] into working[18] and hides the
					// pickaxe icon working[1]. Each hit adds a stone and shows the stone icon
					// working[28].
					if( (hit.collider.gameObject == working[16]) || (hit.collider.gameObject == working[17]))
					{ 												
						if(isKirka == true)
						{
							Models.testSoundWork = true;
							kamen++;
							if(hit.collider.gameObject == working[17])
							{
								working[17].SetActive(false);
								working[18].SetActive(true);
								working[28].SetActive(true);
								working[1].SetActive(false);
								isKirka = false;
							}
							if(hit.collider.gameObject == working[16])
							{
								working[16].SetActive(false);
								working[17].SetActive(true);
								working[28].SetActive(true);
								working[1].GetComponent<Image>().color = Color.white;
								isKirka = false;
							}
						}
					}
					else
					{ 
						if( isKirka )
						{
							working[1].GetComponent<Image>().color = Color.white;
							Models.testSoundNo = true;
							isKirka = false;
						}
					}
					
					// A stone is spent either on working[20] (only if working[29] is not yet
					// shown, and working[20] was not just finished above) or on working[22]; each
					// use lowers kamen by one.
					if(hit.collider.gameObject == working[20] && isKam == true && working[29].activeInHierarchy == false && working[20].activeInHierarchy)
					{
						Models.testSoundWork = true;
						kamen--;
						isKam = false;
						working[28].GetComponent<Image>().color = Color.white;
						working[29].SetActive(true);
					}
					else
					{
						// A stone used on working[22] swaps it for working[30], moves working[35]
						// to a fixed spot and hides working[36].
						if(hit.collider.gameObject == working[22] && isKam == true)
						{
							Models.testSoundWork = true;
							kamen--;
							isKam = false;
							working[28].GetComponent<Image>().color = Color.white;
							working[22].SetActive(false);
							working[30].SetActive(true);
							working[35].transform.position = new Vector3(1.4f, 0.9f, -22f);
							working[36].SetActive(false);
						}
						else
						{
							if( isKam == true)
							{
								working[28].GetComponent<Image>().color = Color.white;
								Models.testSoundNo = true;
								isKam = false;
							}
						}
						
					}
				}
		   }
		   
		   // Runs on every left click, even one that hits nothing, and hides the stone icon once
		   // kamen is back to 0.
		   if(kamen == 0)
				working[28].SetActive(false);
			
   	    }
    }
	
	/// <summary>
	/// Each plain btn_ handler tints its icon green and raises its flag for the next scene click.
	/// </summary>
	public void btn_kamen()
	{	
		working[28].GetComponent<Image>().color = Color.green;
		isKam = true;
	}	
	public void btn_kirka()
	{
		working[1].GetComponent<Image>().color = Color.green;
		isKirka = true;
	}
	public void btn_cep()
	{	
		working[3].GetComponent<Image>().color = Color.green;
		isCep = true;
	}
	public void btn_key()
	{
		working[5].GetComponent<Image>().color = Color.green;
		isKey = true;
	}
	public void btn_garelka()
	{	
		working[7].GetComponent<Image>().color = Color.green;
		isSvarka = true;
	}
	/// <summary>
	/// If vl was chosen first, working[9] and working[14] combine into working[15] at once; timer
	/// -1 parks the countdown, and b and vl are both cleared so no selection outlives the recipe.
	/// </summary>
	public void btn_b()
	{
		working[9].GetComponent<Image>().color = Color.green;
		b = true;
		
		if(vl == true)
		{
			vl = false;
			craft2 = false;
			timer = -1;
			b=false;
			working[14].SetActive(false);
			working[9].SetActive(false);
			working[15].SetActive(true);
			Models.testSoundCraft = true;
		}
	}	
	/// <summary>
	/// With v chosen first, working[11] and working[13] combine into working[14], which becomes the
	/// vl input of the btn_b recipe.
	/// </summary>
	public void btn_l()
	{	
		working[11].GetComponent<Image>().color = Color.green;
		l = true;
		
		if(v == true)
		{
			v = false;
			craft1 = false;
			timer = -1;
			l=false;
			working[11].SetActive(false);
			working[13].SetActive(false);
			working[14].SetActive(true);
			Models.testSoundCraft = true;
		}
	}
	/// <summary>
	/// Opens the craft window: timer 1 and craft1 keep scene clicks from cancelling v until btn_l
	/// is pressed or the window lapses.
	/// </summary>
	public void btn_v()
	{
		timer = 1;
		craft1 = true;
		working[13].GetComponent<Image>().color = Color.green;
		v = true;
		
	}
	/// <summary>
	/// Same window as btn_v, held by craft2, for the btn_b recipe.
	/// </summary>
	public void btn_lv()
	{
		timer = 1;
		craft2 = true;
		working[14].GetComponent<Image>().color = Color.green;
		vl = true;
	}
	public void btn_lvb()
	{
		working[15].GetComponent<Image>().color = Color.green;
		vlb = true;
	}	
}
