/*
 * Sets a static flag when a Work-tagged collider enters; level12 clears it and reloads.
 */
using UnityEngine;

public class level12_testBlocks : MonoBehaviour {
    public static bool test = false;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Work")
        {
            test = true;
        }
    }//OnTriggerEnter
}//level12_testBlocks
