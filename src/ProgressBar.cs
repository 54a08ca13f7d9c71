using UnityEngine;

public class ProgressBar : MonoBehaviour
{
	public float _fProgressValue;
    public GameObject _goProgressBar;
    private Vector3 mvScale;
	// Use this for initialization
	void Start () 
	{
		mvScale = this.transform.localScale;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// One value drives both width and texture tiling. For example, 0.5 halves the x scale and
		// shows half the texture horizontally. The y and z scale come from Start. The value is not
		// clamped.
		mvScale.x = _fProgressValue ;
		this.transform.localScale = mvScale;
	    _goProgressBar.GetComponent<Renderer>().material.mainTextureScale = new Vector2(_fProgressValue ,1f);
     }
}
