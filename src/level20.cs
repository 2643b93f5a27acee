/*
 * Drives one puzzle level. Each frame it moves a character controller sideways under gravity and
 * keeps a camera following it. Mouse clicks raycast into the scene and are matched against slots
 * of the working array. Clicks swap between two cameras, open a three-digit keypad whose code
 * Update checks, collect objects into inventory slots, and at working[32] combine selected slots
 * into new objects. The public slot methods such as voz() and vod() set selections, which the next
 * click that hits a collider consumes and then clears. Sounds are requested by raising flags on
 * Models, and keypad digits arrive through btn_1 to btn_9.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CinematicEffects;

/// <summary>
/// Update reads working slots up to index 35, so the array assigned in the Inspector must hold at
/// least 36 objects; Unity's serialized size replaces the 30 given here. images must be at least as
/// long as Models.GActive.
/// </summary>
public class level20 : MonoBehaviour
{
    /// <summary>
    /// v, v2, o, z, k, l, l2 and s each mark one ingredient stored by a working[32] click: v from
    /// isVozduh, v2 from isVoda, o from isOgon, z from isZemlya, k from isKamen, l from isLed, l2
    /// from isLava and s from issneg. bled, blava and bsneg record that the combined objects
    /// working[26], [28] and [30] were collected, and they decide which slots offB shows again.
    /// </summary>
    private bool v, v2, o, z, k, l, l2, s, bled, blava, bsneg;
	public GameObject[] working = new GameObject[30]; 
	/// <summary>
	/// Keypad state: testInt counts the digits entered (1 to 3), one holds the number built so far,
	/// and two holds the value shown in textPass.
	/// </summary>
	int one, two, testInt;
	public Text textPass;
    public GameObject[] images = new GameObject[3];

    /// <summary>
    /// testOkno selects which keypad code is accepted (541 when false, 173 when true). testList
    /// keeps working[15] open only through the click that opened it. The is* flags are the current
    /// slot selections set by voz() through sng().
    /// </summary>
    bool testOkno, testList, isVozduh, isVoda, isOgon, isZemlya, isKamen, isLed, isLava, issneg;

    /// <summary>
    /// At its default of 0, the first Update pushes the timer below zero, where the countdown stops
    /// until the 173 code sets it to 1.
    /// </summary>
    float timer;
    public float speed = 10.0F;
    public float jumpSpeed = 18.0F;
    public float gravity = 20.0F;
    private Vector3 moveDirection = Vector3.zero;

    void Start()
    {
        // A Conts value of 1 takes the load path and is reset to 0, so the next scene start takes
        // the path that sets SaveLoad.testSave.
        if (PlayerPrefs.GetInt("Conts") == 1)
        {
            SaveLoad.testLoad = false;
            SaveLoad.testLoad = true;
            PlayerPrefs.SetInt("Conts", 0);
            Debug.Log("LOAD"); 
        }
    else{
            SaveLoad.testSave = true;
             Debug.Log("NEW"); 
        }
        // Post effects on the first camera, working[1], follow the bloom, dof and mb preferences;
        // the second camera gets the same treatment when a working[3] click switches to it.
        if(PlayerPrefs.GetInt("bloom")==1){
            working[1].GetComponent<Bloom>().enabled = true;
        }
        else{working[1].GetComponent<Bloom>().enabled = false;}
        
         if(PlayerPrefs.GetInt("dof")==1){
            working[1].GetComponent<DepthOfField>().enabled= true;
        }
        else{working[1].GetComponent<DepthOfField>().enabled = false;}
        
         if(PlayerPrefs.GetInt("mb")==1){
            working[1].GetComponent<MotionBlur>().enabled = true;
        }
        else{working[1].GetComponent<MotionBlur>().enabled = false;}
    }
	void Update()
	{
        // The countdown only runs while the timer is between 0 and 10. Example: from 1 with 0.02 s
        // frames it reaches 0.04 after 48 frames, and it stops once the value drops below zero.
        if (timer <= 10 && timer >= 0)
        {
            timer -= Time.deltaTime;
            // A slow frame that would step past the whole window stops on 0, so the window still runs.
            if (timer < 0f && timer + Time.deltaTime > 0.05f) timer = 0f;
        }
        // Because this runs after the decrement, working[12] is hidden on the frames where the
        // value lies between 0 and 0.05, about 0.95 s after the timer was set to 1.
        if (timer <= 0.05f && timer >= 0)
        {
            working[12].SetActive(false);
        }


        // Horizontal input is read only while grounded. It is negated, rotated by this component's
        // own transform rather than working[0]'s, and scaled by a fixed 30. In the air, the last
        // sideways velocity is kept.
        if (working[0].GetComponent<CharacterController>().isGrounded)
        {
            moveDirection = new Vector3(Input.GetAxis("Horizontal") * -1, 0, 0);
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= 30.0F;
        }
        // Gravity accumulates in y every frame and is only reset to 0 when a grounded frame
        // rebuilds moveDirection.
        moveDirection.y -= gravity * Time.deltaTime;
        working[0].GetComponent<CharacterController>().Move(moveDirection * Time.deltaTime);
        // The camera working[1] tracks the character on x and y while staying at z = 100.
        Vector3 tpos = working[0].transform.position;
        tpos.z = 100f;
        working[1].transform.position = tpos;



        // Volume is reapplied from preferences every frame, so a changed Volume value takes effect
        // on the next frame.
        AudioListener.volume = PlayerPrefs.GetFloat("Volume");
        // Mirrors each Models.GActive flag onto its object and image; objneedshow and images must
        // be at least as long as GActive, or indexing throws.
        for(int i = 0; i<Models.GActive.Length; i++){
            Models.objneedshow[i].SetActive(Models.GActive[i]);
            images[i].SetActive(Models.GActive[i]);
        }
        if (Input.GetMouseButtonDown(0))
            {
                // This is cleared on every click, so working[15] closes on the next click that
                // hits any collider other than working[14]. A click that hits nothing leaves it
                // open, because the hiding check sits inside the hit block.
                testList = false;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 1000f))
                {
                    // working[3] and working[4] swap the view. This branch turns off camera
                    // working[1], turns on working[2] and applies the same preference-driven
                    // effects to it. Because working[4] is a different object, the check below
                    // does not fire in the same click.
                    if (hit.collider.gameObject == working[3])
                    {
                    Models.testSoundWork = true;
                    working[3].SetActive(false);
                    working[4].SetActive(true);
                    working[1].SetActive(false);
                    working[2].SetActive(true);
                     if(PlayerPrefs.GetInt("bloom")==1){
                        working[2].GetComponent<Bloom>().enabled = true;
                    }
                    else{working[2].GetComponent<Bloom>().enabled = false;}
        
                     if(PlayerPrefs.GetInt("dof")==1){
                        working[2].GetComponent<DepthOfField>().enabled= true;
                    }
                    else{working[2].GetComponent<DepthOfField>().enabled = false;}
        
                     if(PlayerPrefs.GetInt("mb")==1){
                        working[2].GetComponent<MotionBlur>().enabled = true;
                    }
                    else{working[2].GetComponent<MotionBlur>().enabled = false;}
                    }
                    // Returns to the first camera and places the character at a fixed point; its
                    // rotation is built from raw quaternion components, not from Euler angles.
                    if (hit.collider.gameObject == working[4])
                    {
                    Models.testSoundWork = true;
                    working[4].SetActive(false);
                    working[3].SetActive(true);
                    working[2].SetActive(false);
                    working[1].SetActive(true);
                    working[0].transform.position = new Vector3(-64f, 35.9f, 58.1f);
                    working[5].transform.rotation = working[6].transform.rotation;
                        working[0].transform.rotation = new Quaternion(0, 180, 0, 0);
                    }
                    // working[7] and working[9] open the same keypad, working[8]. testOkno records
                    // which one was clicked, so Update checks 541 for working[7] and 173 for
                    // working[9].
                    if(hit.collider.gameObject == working[7])
                    {
                        testOkno = false;
                    working[8].SetActive(true);
                        Models.testSoundWork = true;
                    }
                if (hit.collider.gameObject == working[9])
                {
                    testOkno = true;
                    working[8].SetActive(true);
                    Models.testSoundWork = true;
                }

                if (hit.collider.gameObject == working[14])
                {
                    testList = true;
                    working[15].SetActive(true);
                    Models.testSoundWork = true;
                }
                if (!testList)
                {
                    working[15].SetActive(false);
                }

                // Each pair collects a scene object into its inventory slot: the clicked object
                // hides and its slot shows (16 to 17, 18 to 19, 20 to 21, 22 to 23, 24 to 25).
                if (hit.collider.gameObject == working[16])
                {
                    working[16].SetActive(false);
                    working[17].SetActive(true);
                    Models.testSoundWork = true;
                }
                if (hit.collider.gameObject == working[18])
                {
                    working[18].SetActive(false);
                    working[19].SetActive(true);
                    Models.testSoundWork = true;
                }
                if (hit.collider.gameObject == working[20])
                {
                    working[20].SetActive(false);
                    working[21].SetActive(true);
                    Models.testSoundWork = true;

                }
                if (hit.collider.gameObject == working[22])
                {
                    working[22].SetActive(false);
                    working[23].SetActive(true);
                    Models.testSoundWork = true;
                }
                if (hit.collider.gameObject == working[24])
                {
                    working[24].SetActive(false);
                    working[25].SetActive(true);
                    Models.testSoundWork = true;
                }
                // The three combined objects work the same way but also set bled, blava or bsneg,
                // which offB uses to decide which slots to show again.
                if (hit.collider.gameObject == working[26])
                {
                    working[26].SetActive(false);
                    working[27].SetActive(true);
                    Models.testSoundWork = true;
                    bled = true;
                }
                if (hit.collider.gameObject == working[28])
                {
                    working[28].SetActive(false);
                    working[29].SetActive(true);
                    Models.testSoundWork = true;
                    blava = true;
                }
                if (hit.collider.gameObject == working[30])
                {
                    working[30].SetActive(false);
                    working[31].SetActive(true);
                    Models.testSoundWork = true;
                    bsneg = true;
                }

                // Combining only works while none of working[26], [28] or [30] is active in the
                // hierarchy, so each combined object must be collected before the next can appear.
                if (hit.collider.gameObject == working[32])
                {
                    if (!working[26].activeInHierarchy && !working[28].activeInHierarchy && !working[30].activeInHierarchy)
                    {
                        // The first four branches finish a recipe: a stored flag plus a matching
                        // selection. Example: storing isVozduh sets v; selecting isVoda and
                        // clicking again hides slot 19 and shows working[26], whose pickup gives
                        // slot 27 and sets bled. l with isZemlya gives working[30], o with isKamen
                        // gives working[28], and s with isLava moves working[35].
                        if (v &&  isVoda)
                        {
                                v = false;
                            isVoda = false;
                                working[19].SetActive(false);
                                Models.testSoundWork = true;
                                working[26].SetActive(true);
                            working[34].SetActive(false);
                            working[33].SetActive(true);
                        }
                        else if (l &&  isZemlya)
                        {
                                l = false;
                            isZemlya = false;
                                working[23].SetActive(false);
                                Models.testSoundWork = true;
                                working[30].SetActive(true);
                            working[34].SetActive(false);
                            working[33].SetActive(true);
                        }
                        else if (o && isKamen)
                        {
                                o = false;
                            isKamen = false;
                                working[25].SetActive(false);
                                Models.testSoundWork = true;
                                working[28].SetActive(true);
                            working[34].SetActive(false);
                            working[33].SetActive(true);
                        }
                        else if (s && isLava)
                        {
                                s = false;
                            isLava = false;
                                working[29].SetActive(false);
                                Models.testSoundWork = true;
                            working[35].transform.position=new Vector3(-18.05f, 14f, -67.16f);
                            working[34].SetActive(false);
                            working[33].SetActive(true);
                        }
                        else if (o || l ||l2 || k || s || z || v|| v2)
                        {
                            offB();
                      
                        }
                        else if (isVoda)
                        {
                            v2 = true;
                            isVoda = false;
                            Models.testSoundWork = true;
                            working[19].SetActive(false);
                        }
                        else if (isVozduh)
                        {
                            v = true;
                            isVozduh = false;
                            Models.testSoundWork = true;
                            working[17].SetActive(false);
                        }
                        else if (isOgon)
                        {
                            o = true;
                            isOgon = false;
                            Models.testSoundWork = true;
                            working[21].SetActive(false);
                        }
                        else if (isZemlya)
                        {
                            z = true;
                            isZemlya = false;
                            Models.testSoundWork = true;
                            working[23].SetActive(false);
                        }
                        else if (isKamen)
                        {
                            k = true;
                            isKamen = false;
                            Models.testSoundWork = true;
                            working[25].SetActive(false);
                        }
                        else if (isLed)
                        {
                            l = true;
                            isLed = false;
                            Models.testSoundWork = true;
                            working[27].SetActive(false);
                        }
                        else if (isLava)
                        {
                            l2 = true;
                            isLava = false;
                            Models.testSoundWork = true;
                            working[29].SetActive(false);
                        }
                        else if (issneg)
                        {
                            s = true;
                            issneg = false;
                            Models.testSoundWork = true;
                            working[31].SetActive(false);
                        }
                        working[33].SetActive(false);
                        working[34].SetActive(true);
                    }
                }


                // Every click that hits a collider ends with all selections cleared and their
                // slots back to white; any selection the combine chain did not consume raises
                // Models.testSoundNo.
                if (isVozduh)
                    {
                        Models.testSoundNo = true;
                        ((Image)working[17].GetComponent(typeof(Image))).color = Color.white;
                        isVozduh = false;
                    }
                    if (isVoda)
                    {
                        Models.testSoundNo = true;
                        ((Image)working[19].GetComponent(typeof(Image))).color = Color.white;
                        isVoda = false;
                    }
                    if (isOgon)
                    {
                        Models.testSoundNo = true;
                        ((Image)working[21].GetComponent(typeof(Image))).color = Color.white;
                        isOgon = false;
                    }
                    if (isZemlya)
                    {
                        Models.testSoundNo = true;
                        ((Image)working[23].GetComponent(typeof(Image))).color = Color.white;
                        isZemlya = false;
                    }
                    if (isKamen)
                    {
                        Models.testSoundNo = true;
                        ((Image)working[25].GetComponent(typeof(Image))).color = Color.white;
                        isKamen = false;
                    }
                    if (isLed)
                    {
                        Models.testSoundNo = true;
                        ((Image)working[27].GetComponent(typeof(Image))).color = Color.white;
                        isLed = false;
                    }
                    if (isLava)
                    {
                        Models.testSoundNo = true;
                        ((Image)working[29].GetComponent(typeof(Image))).color = Color.white;
                        isLava = false;
                    }
                    if (issneg)
                    {
                        Models.testSoundNo = true;
                        ((Image)working[31].GetComponent(typeof(Image))).color = Color.white;
                        issneg = false;
                    }
                }
            }
        // While working[4] is active, the character is held at a fixed point every frame,
        // overriding the Move above.
        if (working[4].activeInHierarchy)
        {
            working[0].transform.position = new Vector3(-55.6f, 35.9f, -45.4f);
        }
        // The keypad result is checked each frame while working[8] is open, but it only acts once
        // testInt reaches 3.
        if (working[8].activeInHierarchy)
        {
            textPass.text = two.ToString();
            // Code 541 from working[7] closes the keypad, removes working[7] and shows working[3].
            if (one == 541 && testInt == 3 && !testOkno)
            {
                Models.testSoundCraft = true;
                testInt = 0;
                working[8].SetActive(false);
                working[7].SetActive(false);
                working[3].SetActive(true);
            }
            else if (one == 173 && testInt == 3 && testOkno)
            {
                working[13].SetActive(false);
                timer = 1f;
                Models.testSoundCraft = true;
                testInt = 0;
                working[8].SetActive(false);

                working[11].SetActive(true);
                working[12].SetActive(true);
                working[10].SetActive(false);

            }
            else if (testInt == 3)
            {
                Models.testSoundNo = true;
                testInt = 0;
                one = 0; working[8].SetActive(false);
            }

        }
    }


    /// <summary>
    /// Resets every slot to white and clears all stored flags, then reshows slots from bled, blava
    /// and bsneg alone: slots 17 and 19 unless bled, 21 and 25 unless blava, 23 unless bsneg, 27
    /// when bled and not bsneg, 29 when blava, and 31 when bsneg.
    /// </summary>
    void offB()
    {
        Debug.Log("offb");
        ((Image)working[17].GetComponent(typeof(Image))).color = Color.white;
        ((Image)working[19].GetComponent(typeof(Image))).color = Color.white;
        ((Image)working[21].GetComponent(typeof(Image))).color = Color.white;
        ((Image)working[23].GetComponent(typeof(Image))).color = Color.white;
        ((Image)working[25].GetComponent(typeof(Image))).color = Color.white;
        ((Image)working[27].GetComponent(typeof(Image))).color = Color.white;
        ((Image)working[29].GetComponent(typeof(Image))).color = Color.white;
        ((Image)working[31].GetComponent(typeof(Image))).color = Color.white;

  
        v = false; v2 = false; s = false; k = false; l = false; l2 = false; s = false; o = false; z = false;
         Models.testSoundNo = true;
        if(!bled){
        working[17].SetActive(true);}
        if (!bled)
        {
            working[19].SetActive(true);
        }
        if(!blava){
        working[21].SetActive(true);
}
        if(!bsneg){
        working[23].SetActive(true);}
        if(!blava){
        working[25].SetActive(true);}
        if(bled && !bsneg){
        working[27].SetActive(true);}
        if(blava){
        working[29].SetActive(true);}
        if(bsneg){
        working[31].SetActive(true);}
        working[34].SetActive(false);
        working[33].SetActive(true);
    }

    /// <summary>
    /// Each slot method turns its slot image green and sets the matching selection flag; the
    /// selection lasts until the next click that hits a collider, where the combine chain may
    /// consume it.
    /// </summary>
    public void voz()
    {
        ((Image)working[17].GetComponent(typeof(Image))).color = Color.green;
        isVozduh = true;
    }
    public void vod()
    {
        ((Image)working[19].GetComponent(typeof(Image))).color = Color.green;
        isVoda = true;
    }

    public void ogn()
    {
        ((Image)working[21].GetComponent(typeof(Image))).color = Color.green;
        isOgon = true;
    }
    public void zeml()
    {
        ((Image)working[23].GetComponent(typeof(Image))).color = Color.green;
        isZemlya = true;
    }

    public void kam()
    {
        ((Image)working[25].GetComponent(typeof(Image))).color = Color.green;
        isKamen = true;
    }



    public void led()
    {
        ((Image)working[27].GetComponent(typeof(Image))).color = Color.green;
        isLed = true;
    }
    public void lav()
    {
        ((Image)working[29].GetComponent(typeof(Image))).color = Color.green;
        isLava = true;
    }

    
    public void sng()
    {
        ((Image)working[31].GetComponent(typeof(Image))).color = Color.green;
        issneg = true;
    }

    /// <summary>
    /// Builds a three-digit number one digit per call. Example: 5, 4, 1 gives one = 500 and two =
    /// 5, then one = 540 and two = 54, then one = two = 541. The third digit raises no work sound
    /// here, since Update raises the success or failure sound instead.
    /// </summary>
    void btn_number(int n)
    {
        testInt = testInt + 1;
        if (testInt == 1)
        {
            Models.testSoundWork = true;
            one = n * 100;
            two = one / 100;
        }
        if (testInt == 2)
        {
            Models.testSoundWork = true;
            one = one + n * 10;
            two = one / 10;
        }
        if (testInt == 3)
        {
            one = one + n;
            two = one;
        }
    }



    /// <summary>
    /// Entry points exist for digits 1 to 9, and each forwards its digit to btn_number.
    /// </summary>
    public void btn_1()
    {
        btn_number(1);
    }
    public void btn_2()
    {
        btn_number(2);
    }
    public void btn_3()
    {
        btn_number(3);
    }
    public void btn_4()
    {
        btn_number(4);
    }
    public void btn_5()
    {
        btn_number(5);
    }
    public void btn_6()
    {
        btn_number(6);
    }
    public void btn_7()
    {
        btn_number(7);
    }
    public void btn_8()
    {
        btn_number(8);
    }
    public void btn_9()
    {
        btn_number(9);
    }
}
