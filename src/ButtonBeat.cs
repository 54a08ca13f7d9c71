/*
 * Pulses this object's x and y scale around the size recorded at Start, adding a PingPong offset
 * that climbs from 0 to 0.1 over one second of Time.time and falls back over the next; z scale is
 * left as it is.
 */
using UnityEngine;

public class ButtonBeat : MonoBehaviour 
{
	public Vector3 mvInitialSize;
	// Use this for initialization
	void Start () 
	{
		mvInitialSize = transform.localScale ;
		transform.localScale = new Vector3(Mathf.PingPong(Time.time /10 ,0.1f) + mvInitialSize.x ,
														Mathf.PingPong(Time.time /10,0.1f) + mvInitialSize.y,
														transform.localScale.z);

		
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.localScale = new Vector3(Mathf.PingPong(Time.time /10,0.1f) + mvInitialSize.x ,
											Mathf.PingPong(Time.time /10,0.1f) + mvInitialSize.y,
											transform.localScale.z);

										
	
	}
}
