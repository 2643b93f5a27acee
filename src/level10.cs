/*
 * Runs a level with several puzzles built on Models. Start sets the load or save flag the same way
 * level1 does. Each frame, Update hides the golden bonus once its pref is stored and applies
 * Models.GActive to the models and images. On a mouse press it casts one ray and passes the hit to
 * every puzzle: color markers armed by btn_red, btn_green and btn_blue, an apple combiner at
 * working[3], covers over the color buttons and paired child toggles. After the ray it checks
 * whether to reveal the golden object, move working[15] and run the animator on working[58].
 * Sounds are requested through the Models test flags.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine.SceneManagement;

public class level10 : MonoBehaviour
{
    public GameObject golden;
    public ParticleSystem gps;
    public AudioSource gas;
    int testGoldAll = 0;
    /// <summary>
    /// Set by the matching btn_ method; the next click clears it, whatever that click hits.
    /// </summary>
    bool isBlue = false;
    bool isRed = false;
    bool isGreen = false;
    /// <summary>
    /// Position from 1 upward of the last placed red, blue and green marker, read from the hit
    /// object's name; 0 until a marker of that color is placed.
    /// </summary>
    int ired, iblue, igreen;
    /// <summary>
    /// Counts marker placements since the last combine attempt; the combiner needs exactly 3.
    /// </summary>
    int testCubes = 0;
    public GameObject[] working = new GameObject[30];


    /// <summary>
    /// Marker objects by position, so position p uses index p - 1.
    /// </summary>
    public GameObject[] red = new GameObject[6];
    public GameObject[] green = new GameObject[6];
    public GameObject[] blue = new GameObject[6];
    public GameObject[] apples = new GameObject[6];
    /// <summary>
    /// Each particle system is paired with the apple at the same index.
    /// </summary>
    public ParticleSystem[] ps = new ParticleSystem[6];
    public GameObject[] images = new GameObject[3];


    void Start()
    {
        // A stored Conts of 1 sets testLoad and clears the flag; any other value sets testSave.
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







    void Update()
    {

        // Checked every frame, so once collected the golden object stays hidden even after the
        // reveal check below turns it on again.
        if (PlayerPrefs.GetInt("goldModels4") == 1)
        {
            golden.SetActive(false);
        }
        AudioListener.volume = PlayerPrefs.GetFloat("Volume");
        for (int i = 0; i < Models.GActive.Length; i++)
        {
            Models.objneedshow[i].SetActive(Models.GActive[i]);
            images[i].SetActive(Models.GActive[i]);
        }
        // Everything below, including the checks after the raycast, runs only on frames with a
        // mouse press.
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 1000))
            {
                if (hit.collider.gameObject == golden)
                {
                    PlayerPrefs.SetInt("goldModels4", 1);
                    PlayerPrefs.Save();
                    Instantiate(gps, hit.collider.gameObject.transform.position, hit.collider.gameObject.transform.rotation);
                    gas.Play();
                    golden.SetActive(false);
                }

                // A Work-tagged object's name must parse as an integer from 1 to the marker array
                // length; int.Parse throws on any other name and ends this Update there. The click
                // sound for these hits comes from Models.
                if (hit.collider.gameObject.tag == "Work" && isRed)
                {
                    testCubes += 1;
                    working[0].GetComponent<Image>().color = Color.white;
                    isRed = false;
                    working[0].SetActive(false);
                    red[int.Parse(hit.collider.gameObject.name) - 1].SetActive(true);
                    ired = int.Parse(hit.collider.gameObject.name);
                }
                else if (hit.collider.gameObject == working[14] && isRed)
                {
                    // working[14] is the red target: using red on it shows working[13], one of the
                    // three objects the golden check needs, and hides the red button.
                    working[0].GetComponent<Image>().color = Color.white;
                    Models.testSoundWork = true;
                    isRed = false;
                    working[0].SetActive(false);
                    working[13].SetActive(true);

                }
                else if (isRed)
                {
                    // Any other hit while red is armed only disarms it and plays the fail sound;
                    // the button stays shown.
                    working[0].GetComponent<Image>().color = Color.white;
                    Models.testSoundNo = true;
                    isRed = false;

                }



                // The three color blocks are independent, so with two colors armed, one Work tap
                // places both at that position and counts 2.
                if (hit.collider.gameObject.tag == "Work" && isGreen)
                {
                    testCubes += 1;
                    working[1].GetComponent<Image>().color = Color.white;
                    isGreen = false;
                    working[1].SetActive(false);
                    green[int.Parse(hit.collider.gameObject.name) - 1].SetActive(true);
                    igreen = int.Parse(hit.collider.gameObject.name);
                }
                else if (hit.collider.gameObject == working[12] && isGreen)
                {
                    // Green's target is working[12], which shows working[11].
                    working[1].GetComponent<Image>().color = Color.white;
                    Models.testSoundWork = true;
                    isGreen = false;
                    working[1].SetActive(false);
                    working[11].SetActive(true);

                }
                else if (isGreen)
                {
                    working[1].GetComponent<Image>().color = Color.white;
                    Models.testSoundNo = true;
                    isGreen = false;

                }



                if (hit.collider.gameObject.tag == "Work" && isBlue)
                {
                    testCubes += 1;
                    working[2].GetComponent<Image>().color = Color.white;
                    isBlue = false;
                    working[2].SetActive(false);
                    blue[int.Parse(hit.collider.gameObject.name) - 1].SetActive(true);
                    iblue = int.Parse(hit.collider.gameObject.name);
                }
                else if (hit.collider.gameObject == working[10] && isBlue)
                {
                    // Blue's target is working[10], which shows working[9].
                    working[2].GetComponent<Image>().color = Color.white;
                    Models.testSoundWork = true;
                    isBlue = false;
                    working[2].SetActive(false);
                    working[9].SetActive(true);

                }
                else if (isBlue)
                {
                    working[2].GetComponent<Image>().color = Color.white;
                    Models.testSoundNo = true;
                    isBlue = false;
                }


                // Combining needs three placements and the apple at the green cube's position
                // still showing. The new apple goes between the red and blue positions. Red 4 and
                // blue 2 give index (6)/2-1 = 2; red 2 and blue 4 give index 3. Equal positions
                // light the apple at that position, and odd sums truncate: 1 and 4 give 2.
                if (hit.collider.gameObject == working[3])
                {
                    // igreen > 0 keeps apples[igreen - 1] in range before any green marker has
                    // been placed.
                    if (igreen > 0 && apples[igreen - 1].activeInHierarchy && testCubes == 3)
                    {
                        testCubes = 0;
                        Models.testSoundWork = true;
                        apples[igreen - 1].SetActive(false);
                        ps[igreen - 1].Play();
                        if (ired >= iblue)
                        {
                            apples[(iblue + ired) / 2 - 1].SetActive(true);
                            ps[(iblue + ired) / 2 - 1].Play();
                        }
                        if (ired < iblue)
                        {
                            apples[(iblue + ired) / 2].SetActive(true);
                            ps[(iblue + ired) / 2].Play();
                        }

                        working[5].GetComponent<AudioSource>().Play();
                        // Clears all six markers of each color and shows the three color buttons
                        // again for the next round.
                        for (int i = 0; i <= 5; i++)
                        {
                            red[i].SetActive(false);
                            blue[i].SetActive(false);
                            green[i].SetActive(false);
                        }
                        working[0].SetActive(true);
                        working[1].SetActive(true);
                        working[2].SetActive(true);
                    }
                    else
                    {
                        // A failed combine clears the markers and restores each color button
                        // unless its cover (working[6], [7] or [8]) is still shown.
                        Models.testSoundNo = true;
                        for (int i = 0; i <= 5; i++)
                        {
                            red[i].SetActive(false);
                            blue[i].SetActive(false);
                            green[i].SetActive(false);
                        }
                        testCubes = 0;
                        if (!working[6].activeInHierarchy)
                        {
                            working[0].SetActive(true);
                        }
                        if (!working[7].activeInHierarchy)
                        {
                            working[1].SetActive(true);
                        }
                        if (!working[8].activeInHierarchy)
                        {
                            working[2].SetActive(true);
                        }
                    }

                }
                // Tapping a cover removes it and shows its color button; until then that button
                // stays hidden, even after a failed combine.
                if (hit.collider.gameObject == working[6])
                {
                    Models.testSoundWork = true;
                    working[6].SetActive(false);
                    working[0].SetActive(true);
                }
                if (hit.collider.gameObject == working[7])
                {
                    Models.testSoundWork = true;
                    working[7].SetActive(false);
                    working[1].SetActive(true);
                }
                if (hit.collider.gameObject == working[8])
                {
                    Models.testSoundWork = true;
                    working[8].SetActive(false);
                    working[2].SetActive(true);
                }

                // Each of working[16] to working[33] is paired with the object 18 places later,
                // and a tap flips both; for example, working[20] flips 20 and 38.
                if (hit.collider.gameObject == working[16])
                {
                    childSet(16);
                    childSet(34);
                }
                if (hit.collider.gameObject == working[17])
                {
                    childSet(17);
                    childSet(35);
                }
                if (hit.collider.gameObject == working[18])
                {
                    childSet(18);
                    childSet(36);
                }
                if (hit.collider.gameObject == working[19])
                {
                    childSet(19);
                    childSet(37);
                }
                if (hit.collider.gameObject == working[20])
                {
                    childSet(20);
                    childSet(38);
                }
                if (hit.collider.gameObject == working[21])
                {
                    childSet(21);
                    childSet(39);
                }
                if (hit.collider.gameObject == working[22])
                {
                    childSet(22);
                    childSet(40);
                }
                if (hit.collider.gameObject == working[23])
                {
                    childSet(23);
                    childSet(41);
                }
                if (hit.collider.gameObject == working[24])
                {
                    childSet(24);
                    childSet(42);
                }
                if (hit.collider.gameObject == working[25])
                {
                    childSet(25);
                    childSet(43);
                }
                if (hit.collider.gameObject == working[26])
                {
                    childSet(26);
                    childSet(44);
                }
                if (hit.collider.gameObject == working[27])
                {
                    childSet(27);
                    childSet(45);
                }
                if (hit.collider.gameObject == working[28])
                {
                    childSet(28);
                    childSet(46);
                }
                if (hit.collider.gameObject == working[29])
                {
                    childSet(29);
                    childSet(47);
                }
                if (hit.collider.gameObject == working[30])
                {
                    childSet(30);
                    childSet(48);
                }
                if (hit.collider.gameObject == working[31])
                {
                    childSet(31);
                    childSet(49);
                }
                if (hit.collider.gameObject == working[32])
                {
                    childSet(32);
                    childSet(50);
                }
                if (hit.collider.gameObject == working[33])
                {
                    childSet(33);
                    childSet(51);
                }
            }
            // Once working[9], [11] and [13] are all on (one from each color target), they are
            // hidden and the golden object is shown; the check at the top of Update hides it again
            // if it is already collected.
            if (working[9].activeInHierarchy && working[11].activeInHierarchy && working[13].activeInHierarchy)
            {
                working[9].SetActive(false);
                working[11].SetActive(false);
                working[13].SetActive(false);

                golden.SetActive(true);
            }
            // Moves working[15] to a fixed spot while apples[5] is showing; checked only on click
            // frames.
            if (apples[5].activeInHierarchy)
                
                working[15].transform.position = new Vector3(-41.3f, 1.5f, -138f);
            // Needs working[52] to working[70] active, apart from 58, which is the animated
            // object; while any of them is off, speed 0 freezes the animator instead of disabling
            // it.
            if (working[52].activeInHierarchy && working[53].activeInHierarchy && working[54].activeInHierarchy && working[55].activeInHierarchy && working[56].activeInHierarchy && working[57].activeInHierarchy && working[59].activeInHierarchy && working[60].activeInHierarchy && working[61].activeInHierarchy && working[62].activeInHierarchy && working[63].activeInHierarchy && working[64].activeInHierarchy && working[65].activeInHierarchy && working[66].activeInHierarchy && working[67].activeInHierarchy && working[68].activeInHierarchy && working[69].activeInHierarchy && working[70].activeInHierarchy)
            {
                working[58].GetComponent<Animator>().enabled = true;
                working[58].GetComponent<Animator>().Play("10mish");
                working[58].GetComponent<Animator>().speed = 1;
            }
            else
                working[58].GetComponent<Animator>().speed = 0;

            
        }
        
    }

    /// <summary>
    /// Flips the active state of the first two children of working[i], so a pair that starts
    /// opposite swaps which child is shown; working[i] needs at least two children. It also asks
    /// Models for the work sound.
    /// </summary>
    public void childSet(int i)
    {
        Models.testSoundWork = true;
        working[i].transform.GetChild(0).gameObject.SetActive(!working[i].transform.GetChild(0).gameObject.activeSelf);
        working[i].transform.GetChild(1).gameObject.SetActive(!working[i].transform.GetChild(1).gameObject.activeSelf);
    }

    /// <summary>
    /// Tints the red button green and arms red for the next click; the click handlers set the tint
    /// back to white.
    /// </summary>
    public void btn_red()
    {
        working[0].GetComponent<Image>().color = Color.green;
        isRed = true;
    }
    /// <summary>
    /// Same as btn_red, for green and working[1].
    /// </summary>
    public void btn_green()
    {
        working[1].GetComponent<Image>().color = Color.green;
        isGreen = true;

    }
    /// <summary>
    /// Same as btn_red, for blue and working[2].
    /// </summary>
    public void btn_blue()
    {
        working[2].GetComponent<Image>().color = Color.green;
        isBlue = true;
    }

}
