using UnityEngine;

/// <summary>
/// Cube rotator.
/// Rotates the cube around its forward axis at a configurable speed,
/// with a public toggle to pause and resume the rotation.
/// </summary>
public class CubeRotator : MonoBehaviour
{
	//a reference to the Transform of this cube object, allowing us to manipulate it on demand,
	//such as when performing a rotation
	private Transform cube;

	//making this variable public, it shows in the Inspector window. This holds the value applied to the rotate
	//axis per second. 15f is the default bundled into a float variable. this can be adjusted if needed.
	public float speed =  15f;

	//a boolean value used to flag to the cube when to Rotate and when to Pause.
	//defaulted to true as we want the cube to be spinning on app launch
	//by setting this to false the cube will stop spinning at app launch.
	private bool shouldRotate = true;

	//this function is called once when the object is loaded into memory. 
	void Start ()
	{
		//passing in a reference to this cubes Transform Object
		cube = GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if (shouldRotate)
		{
			//monitor when this boolean switch to true to invoke the rotation.
			cube.Rotate(Vector3.forward, Time.deltaTime*speed);
		}
	}

	/**
	 * togglePauseRotation
	 * This method is public in order to enable the Unity Button Component to invoke it on its On Click event. 
	 * All that needs to change is the state of the shouldRotate boolean, if it is true, switch to false.
	 * If it is false switch to true.
	 */
	public void togglePauseRotation () 
	{
		
		Debug.Log("toggle pause");
		
		shouldRotate = (!shouldRotate);

		//inverts the current value as no conditional logic is required, we already have direct access to the
		//boolean value within this instance.
	}	
}
