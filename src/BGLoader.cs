/*
 * Sets the background sprite from the game mode when LoadBG is called through the static instance
 * that Awake stores.
 */
using UnityEngine;

public class BGLoader : MonoBehaviour {

	public static BGLoader _Instance;
	public SpriteRenderer _Renderer;

	public Sprite[] _Sprites;

	public void Awake () {
		_Instance = this;
	}


	public void LoadBG(){

		if (_Renderer != null) {
			//if GameDifficulty is easy
			if(GameVariable.Game_Mode == eModeType.MODE_NORMAL){

			   _Renderer.sprite = _Sprites [0];

			}else{

			   // Every mode other than MODE_NORMAL uses the second sprite.
			   _Renderer.sprite = _Sprites [1];

			}

		}

	}

}
