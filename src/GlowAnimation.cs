/*
 * Pulses a white Image's alpha while active and otherwise holds it fully transparent. Toggling
 * MakeActive resets the alpha to 0 either way.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlowAnimation : MonoBehaviour {

    Image mImage;
    bool mbActive = false;
    Color mCurColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);

	// Use this for initialization
	void Awake () {
        // Expects an Image on the same GameObject; every later color write uses it without a null
        // check.
        mImage = gameObject.GetComponent<Image>();
        mCurColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        mImage.color = mCurColor;
	}
	
	// Update is called once per frame
	void Update () {
        if (mbActive == true) {
            // Alpha swings between 0.2 and 1.0 on a 1.6 s cycle driven by global time, e.g.
            // Time.time 1.0 gives PingPong 0.6 and alpha 0.8.
            mCurColor.a = 0.2f + Mathf.PingPong(Time.time, 0.8f);
            mImage.color = mCurColor;
        }
	}

    public void MakeActive(bool active) {
        // Repeat calls with the same state do nothing, so the pulse is not reset.
        if (mbActive != active) {
            mbActive = active;
            mCurColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            mImage.color = mCurColor;
        }
    }

}
