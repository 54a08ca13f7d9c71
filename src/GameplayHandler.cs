/*
 * Builds the play scene from three prefabs on Start: background, dice manager and tile manager. It
 * links the two managers to each other and destroys all three when this object is destroyed.
 */
using UnityEngine;

public class GameplayHandler : MonoBehaviour 
{
    public GameObject _goBg;
    public GameObject _goDiceManager;
    public GameObject _goTileManager;
    private GameObject mgoBg;
    private GameObject mgoDiceManager;
    private GameObject mgoTileManager;
	// Use this for initialization
	void Start () 
	{
	    LoadGame();
	}
    private void LoadGame()
    {
        mgoBg = Instantiate(_goBg);
        mgoDiceManager = Instantiate(_goDiceManager);

        // The dice manager is placed at y = -10000 right after it is created, before the tile
        // manager exists.
        mgoDiceManager.transform.position = new Vector3(0f, -10000f, 0f);
        mgoTileManager = Instantiate(_goTileManager);
        // The links go both ways, so both objects must exist before either setter is called.
        mgoDiceManager.GetComponent<DiceManager>().SetTileManager(mgoTileManager);
        mgoTileManager.GetComponent<TileManager>().SetDiceManager(mgoDiceManager);


    }
    private void UnloadGame()
    {
        if (mgoBg != null)
        {
            Destroy(mgoBg);
        }
        if (mgoDiceManager != null)
        {
            Destroy(mgoDiceManager);
        }
        if (mgoTileManager != null)
        {
            Destroy(mgoTileManager);
        }
    }
    void OnDestroy()
    {
        UnloadGame();
    }
}
