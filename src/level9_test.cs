/*
 * Raises the shared static flag when an object named ribaN enters this trigger.
 */
using UnityEngine;

public class level9_test : MonoBehaviour
{

	public static bool test = false;

	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.name == "ribaN")
		{
			test = true;
		}
	}
}
