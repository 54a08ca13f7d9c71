/*
 * Sets a 60 fps target and keeps at most one gameplay instance alive. `LoadGameplay` destroys any
 * earlier instance before it creates a new one.
 */
using UnityEngine;

public class GameHandler : MonoBehaviour 
{
	// Use this for initialization

    public GameObject _goGameplayHandler;

    private GameObject mgoGameplayHandler;
	void Start () 
	{
		Application.targetFrameRate = 60;
	}

    public void LoadGameplay()
    {
        UnloadGameplay();
        mgoGameplayHandler = Instantiate(_goGameplayHandler);
    }
    public void UnloadGameplay()
    {
        // After `Destroy`, Unity's overloaded null check treats the destroyed object as null, so
        // repeated unloads do nothing.
        if (mgoGameplayHandler != null)
        {
            Destroy(mgoGameplayHandler);
        }
    }
}
