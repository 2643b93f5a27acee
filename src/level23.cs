/*
 * Runs a level with two modes switched by clicks. In the point-and-click mode a light follows the
 * mouse and clicks collect and use items. In the side-scrolling mode working[20] moves with a
 * CharacterController and working[21] follows it. Objects are addressed by index in working, and
 * the counter kris links three collectible objects to three targets that each use one. The btn_
 * methods arm an item for the next click, and level23_testDead passes trigger hits to Update
 * through a static flag.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CinematicEffects;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

public class level23 : MonoBehaviour
{
    public float MouseX;
    public float MouseY;

    public GameObject lightObj;
    /// <summary>
    /// Item selections armed by btn_kris, btn_topor and btn_kirka. The next left click that hits a
    /// collider either uses the item or clears it.
    /// </summary>
    bool isKris, isTopor,isKirka;
    /// <summary>
    /// offsetDistance pushes the light off the hit surface along the surface normal.
    /// </summary>
    public float offsetDistance = 0.25f,
                 speed = 10.0f,
                 jumpSpeed = 18.0f,
                 gravity = 20.0f;
    public GameObject[] working = new GameObject[30];
    public GameObject[] images = new GameObject[3];
    Vector3 moveDirection = Vector3.zero;
    bool jump = false;
    /// <summary>
    /// Number of collected items, shown in working[8]. It rises once for each of working[0] to
    /// working[2] and falls once for each placement on working[11] to working[13].
    /// </summary>
    int kris = 0;

    void Start()
    {   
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
    }

    void Update()
    {
        working[8].GetComponent<Text>().text = kris.ToString();
        
        // Point-and-click mode: the light is placed at the point under the cursor, offset along
        // the surface normal and lifted 100.5 on y. Holding the right mouse button leaves the
        // light where it is.
        if (!working[21].activeInHierarchy)
        {
            MouseX = Input.mousePosition.x;
            MouseY = Input.mousePosition.y;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            Physics.Raycast(ray, out hit); 
            Vector3 offsetPos = hit.point + (hit.normal * offsetDistance);
            offsetPos.y += 100.5f;
            
            if (!Input.GetMouseButton(1))
            {
                lightObj.transform.position = offsetPos;
            }
        }
        if (working[21].activeInHierarchy)
        {
            CharacterController controller = working[20].GetComponent<CharacterController>();
            // Movement is along z only. A jump sets the upward speed to jumpSpeed, and gravity
            // then removes 20 per second, so with the defaults the rise lasts 18 / 20 = 0.9 s.
            if (controller.isGrounded)
            {
                moveDirection = new Vector3(0, 0, Input.GetAxis("Horizontal")); 
                moveDirection = transform.TransformDirection(moveDirection);
                moveDirection *= 30.0f;
                if (Input.GetButton("Jump"))
                    moveDirection.y = jumpSpeed;
            }
            moveDirection.y -= gravity * Time.deltaTime;
            controller.Move(moveDirection * Time.deltaTime);
            // The view tracks the player's z while x and y stay fixed at 109 and 49.
            Vector3 posss = working[20].transform.position;
            posss.x = 109f;
            posss.y = 49f;
            working[21].transform.position = posss;

            // A trigger hit recorded by level23_testDead leaves a copy of working[24] at the
            // player's pose and sends the player back to (14, -1, 74.5). The flag is cleared here,
            // so each hit is handled once.
            if (level23_testDead.test == true)
            {
                Object.Instantiate(working[24], working[20].transform.position, working[20].transform.rotation);
                working[20].transform.position = new Vector3(14f,-1f,74.5f);
                level23_testDead.test = false;
            }
        }

        AudioListener.volume = UnityEngine.PlayerPrefs.GetFloat("Volume");
        // images needs at least as many entries as Models.GActive, since both are indexed with the
        // same i.
        for (int i = 0;i < Models.GActive.Length;i++) {
            Models.objneedshow[i].SetActive(Models.GActive[i]);
            images[i].SetActive(Models.GActive[i]);
        }
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 1000f))
            {
                // Each of working[0] to working[2] can be collected once. Each pickup shows the
                // shared icon working[3] and adds one to kris.
                if (hit.collider.gameObject == working[0])
                {
                    Models.testSoundWork = true;
                    working[0].SetActive(false);
                    working[3].SetActive(true);
                    kris++;
                }
                if (hit.collider.gameObject == working[1])
                {
                    Models.testSoundWork = true;
                    working[1].SetActive(false);
                    working[3].SetActive(true);
                    kris++;
                }
                if (hit.collider.gameObject == working[2])
                {
                    Models.testSoundWork = true;
                    working[2].SetActive(false);
                    working[3].SetActive(true);
                    kris++;
                }
                
                
                if (hit.collider.gameObject == working[4])
                {
                    Models.testSoundWork = true;
                    working[4].SetActive(false);
                    working[5].SetActive(true);
                }
                if (hit.collider.gameObject == working[6])
                {
                    Models.testSoundWork = true;
                    working[6].SetActive(false);
                    working[7].SetActive(true);
                }
                // No target uses the pickaxe selection: any click that hits a collider after
                // btn_kirka turns its icon white, raises the refusal sound flag and disarms it.
                if (isKirka == true)
                {
                    working[7].GetComponent<Image>().color = Color.white;
                    Models.testSoundNo = true;
                    isKirka = false;
                }






                // The axe opens working[9] and shows working[10] in its place. Its icon working[5]
                // stays visible and only loses the green tint.
                if (hit.collider.gameObject == working[9] && isTopor == true)
                {
                    isTopor = false;
                    working[5].GetComponent<Image>().color = Color.white;
                    Models.testSoundWork = true;
                    working[9].SetActive(false);
                    working[10].SetActive(true);
                
                
                }
                else if(isTopor == true)
                {
                    working[5].GetComponent<Image>().color = Color.white;
                    Models.testSoundNo = true;
                    isTopor = false;
                }
                
                
                
                
                
                
                // Placing an item on target 11, 12 or 13 shows 14, 15 or 16 and disables that
                // target's MeshCollider, so the target cannot take a second item. For example,
                // after all three pickups kris is 3, one placement leaves 2, and the icon stays
                // until kris reaches 0.
                if (hit.collider.gameObject == working[11] && isKris == true)
                {
                    isKris = false;
                    working[3].GetComponent<Image>().color = Color.white;
                    kris--;
                    Models.testSoundWork = true;
                    working[14].SetActive(true);
                    working[11].GetComponent<MeshCollider>().enabled = false;
                }
                else if (hit.collider.gameObject == working[12] && isKris == true)
                {
                    isKris = false;
                    working[3].GetComponent<Image>().color = Color.white;
                    kris--;
                    Models.testSoundWork = true;
                    working[15].SetActive(true);
                    working[12].GetComponent<MeshCollider>().enabled = false;
                }
                else if (hit.collider.gameObject == working[13] && isKris == true)
                {
                    isKris = false;
                    working[3].GetComponent<Image>().color = Color.white;
                    kris--;
                    Models.testSoundWork = true;
                    working[16].SetActive(true);
                    working[13].GetComponent<MeshCollider>().enabled = false;
                }
                else if(isKris == true)
                {
                    working[3].GetComponent<Image>().color = Color.white;
                    Models.testSoundNo = true;
                    isKris = false;
                }
                
                
                
                
                // Enters side-scrolling mode: the player and its view are shown, the
                // point-and-click objects 22, 23 and 25 are hidden, and the effect settings are
                // applied to working[21].
                if (hit.collider.gameObject == working[19])
                {
                    Models.testSoundWork = true;
                    working[19].SetActive(false);
                    working[20].SetActive(true);
                    working[21].SetActive(true);
                    working[22].SetActive(false);
                    working[23].SetActive(false);
                    working[25].SetActive(false);

                    if(PlayerPrefs.GetInt("bloom") == 1) // Блум
                    {
                        working[21].GetComponent<Bloom>().enabled = true;
                    }
                    else{
                        working[21].GetComponent<Bloom>().enabled = false;
                    }

                    if(PlayerPrefs.GetInt("dof") == 1) // Резкость камеры
                    {
                        working[21].GetComponent<DepthOfField>().enabled = true;
                    }
                    else{
                        working[21].GetComponent<DepthOfField>().enabled = false;
                    }

                    if(PlayerPrefs.GetInt("mb") == 1) // Движ камеры
                    {
                        working[21].GetComponent<MotionBlur>().enabled = true;
                    }
                    else{
                        working[21].GetComponent<MotionBlur>().enabled = false;
                    }
                }
            }
        }
        
        
        

        // Checked every frame, so the icon disappears as soon as the last item is placed.
        if (kris == 0)
        {
            working[3].SetActive(false);
        }

        // Fires once, when all three placements are showing. Activating working[17] stops this
        // test from matching again, and working[18] is moved to (207, -19, -513).
        if (working[14].activeInHierarchy == true && working[15].activeInHierarchy == true && working[16].activeInHierarchy == true && working[17].activeInHierarchy == false)
        {
            working[17].SetActive(true);
            working[18].transform.position = new Vector3(207f,-19f,-513f);
        }

        // Side-scrolling mode ends when working[26] goes inactive, which reverses the switch made
        // by the working[19] click. This check runs later in the same Update, so if working[26] is
        // already inactive when that click happens, the mode ends in the same frame.
        if(working[26].activeInHierarchy == false && working[21].activeInHierarchy == true)
        {
            working[20].SetActive(false);
            working[21].SetActive(false);   
            working[22].SetActive(true);
            working[23].SetActive(true);
            working[25].SetActive(true);
        }
    }

    /// <summary>
    /// UI callbacks: each tints its item icon green and arms one selection for the next click.
    /// </summary>
    public void btn_kris()
    {
        working[3].GetComponent<Image>().color = Color.green;
        isKris = true;
    }

    public void btn_topor() 
    {
        working[5].GetComponent<Image>().color = Color.green;
        isTopor = true;
    } 
    
    public void btn_kirka() 
    {
        working[7].GetComponent<Image>().color = Color.green;
        isKirka = true;
    } 
}

/// <summary>
/// Sets the static flag when a collider named TargetFlyY enters this object's trigger. Because the
/// flag is static, every instance writes the same value, and level23 reads and clears it.
/// </summary>
public class level23_testDead : MonoBehaviour
{
    public static bool test=false;
    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.name == "TargetFlyY")
        {
            test = true;
        }
    }
}
