using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// "GameScene": the camera, the background and the gameplay prefabs. The table and the dice lie near
/// z = 0, under the camera at z = -10 that looks along +z.
/// </summary>
public static partial class Scenes
{
	// DiceManager's layer, whose bit its ray takes as the mask: the layer of the dice and the roller.
	const int DiceManagerLayer = 0;
	// The layer of "Top", which that mask leaves out.
	const int TopLayer = 8;

	static void BuildGameScene()
	{
		GameObject goCamera = Make("Main Camera", null, typeof(Camera));
		goCamera.tag = "MainCamera";
		goCamera.transform.position = new Vector3(0.0f, 0.0f, -10.0f);

		BGLoader bgLoader = Make("BG", null, typeof(SpriteRenderer), typeof(BGLoader)).GetComponent<BGLoader>();
		bgLoader._Renderer = bgLoader.GetComponent<SpriteRenderer>();
		bgLoader._Sprites = new Sprite[] { Blank("FreeModeBG"), Blank("BetModeBG") };

		GameplayHandler gameplay = Player.Prefab(new GameObject("GameplayHandler", typeof(GameplayHandler))).GetComponent<GameplayHandler>();
		gameplay._goBg = GameAreaPrefab();
		gameplay._goDiceManager = DiceManagerPrefab();
		gameplay._goTileManager = TileManagerPrefab();
		Make("GameHandler", null, typeof(GameHandler)).GetComponent<GameHandler>()._goGameplayHandler = gameplay.gameObject;
	}

	static BoxCollider Box(string strName, Transform parent, Vector3 vPosition, Vector3 vSize, bool bTrigger)
	{
		BoxCollider box = Make(strName, parent, typeof(BoxCollider)).GetComponent<BoxCollider>();
		box.transform.localPosition = vPosition;
		box.size = vSize;
		box.isTrigger = bTrigger;
		return box;
	}

	/// <summary>
	/// The background: the table, the "Top" trigger on the camera side of the dice, and the scores.
	/// </summary>
	static GameObject GameAreaPrefab()
	{
		GameObject go = Player.Prefab(new GameObject("GameArea"));
		Box("Table", go.transform, new Vector3(0.0f, 0.0f, 0.75f), new Vector3(12.0f, 12.0f, 1.0f), false);
		Box("Top", go.transform, new Vector3(0.0f, 0.0f, -1.1f), new Vector3(12.0f, 12.0f, 0.2f), true).gameObject.layer = TopLayer;

		GameObject goCanvas = Canvas("Scores", go.transform);
		ScrollRect scroll = UI("TurnScores", goCanvas.transform, -400.0f, 0.0f, typeof(ScrollRect)).GetComponent<ScrollRect>();
		scroll.content = (RectTransform)UI("Content", scroll.transform, 0.0f, 0.0f).transform;
		GameObject[] turns = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			Transform slot = UI("Slot" + (i + 1), scroll.content, 0.0f, i * -80.0f).transform;
			UI("Current", slot, 0.0f, 0.0f, typeof(Image)).SetActive(false);
			UI("Previous", slot, 0.0f, 0.0f, typeof(Image)).SetActive(false);
			turns[i] = Label("Turn" + (i + 1), slot, 0.0f, 0.0f, "").gameObject;
		}

		GameAreaScores scores = go.AddComponent<GameAreaScores>();
		scores._goTotalScore = Label("TotalScore", goCanvas.transform, 0.0f, 700.0f, "").gameObject;
		scores._goTopScore = Label("TopScore", goCanvas.transform, 0.0f, 620.0f, "").gameObject;
		scores._goBetAmount = Label("BetAmount", goCanvas.transform, -300.0f, 620.0f, "").gameObject;
		scores._goPrizeAmount = Label("PrizeAmount", goCanvas.transform, 300.0f, 620.0f, "").gameObject;
		scores._ScoreText = ScoreTextPrefab();
		scores._goRule = Btn("RuleBtn", goCanvas.transform, 400.0f, 880.0f);
		scores._goTurnScoreArray = turns;
		scores._ScrollRect = scroll;
		return go;
	}

	static GameObject DiceManagerPrefab()
	{
		GameObject goDice = Player.Prefab(new GameObject("Dice", typeof(Rigidbody), typeof(BoxCollider), typeof(Dice)));
		goDice.tag = "Dice";
		goDice.GetComponent<BoxCollider>().size = Vector3.one * 0.5f;
		// Slows a thrown die to rest on the table within the camera's view.
		goDice.GetComponent<Rigidbody>().drag = 3.3f;

		GameObject goRoller = Player.Prefab(new GameObject("GlassRoller", typeof(DiceShaker)));
		goRoller.transform.position = new Vector3(1.8f, -3.9f, 0.0f);
		// Nearer the camera than the dice inside it, and a trigger, so a thrown die passes.
		Box("Roller", goRoller.transform, new Vector3(0.0f, 0.0f, -1.5f), new Vector3(1.0f, 1.0f, 2.0f), true);

		GameObject go = Player.Prefab(new GameObject("DiceManager", typeof(DiceManager), typeof(RollManager), typeof(ScoreHandler)));
		go.layer = DiceManagerLayer;
		DiceManager diceManager = go.GetComponent<DiceManager>();
		diceManager._goDice = goDice;
		diceManager._goRoller = goRoller;
		diceManager._goFarklePoUp = SplashPrefab("Farkle", "FARKLE");
		diceManager._goFreeRoll = SplashPrefab("FreeRoll", "FREE ROLL");
		diceManager._goCannotCollect = SplashPrefab("CannotCollect", "CANNOT COLLECT");
		diceManager._goNeed300 = SplashPrefab("Need300", "NEED 300 TO COLLECT");
		diceManager._goChooseDice = SplashPrefab("ChooseDice", "CHOOSE DICE");
		return go;
	}

	static GameObject SplashPrefab(string strName, string strText)
	{
		SplashPopUp splash = Player.Prefab(new GameObject(strName, typeof(SplashPopUp))).GetComponent<SplashPopUp>();
		splash.transform.localScale = Vector3.zero;
		splash._StartX = splash._StartY = splash._StartZ = 1.0f;
		Label("Text", Canvas(strName, splash.transform).transform, 0.0f, 0.0f, strText);
		return splash.gameObject;
	}

	static GameObject TileManagerPrefab()
	{
		GameObject goTile = Player.Prefab(new GameObject("Tile", typeof(Tile)));
		goTile.transform.position = new Vector3(-2.0f, 0.7f, 0.0f);
		TileManager tileManager = Player.Prefab(new GameObject("TileManager", typeof(TileManager))).GetComponent<TileManager>();
		tileManager._goTile = goTile;
		tileManager.fXspace = 0.8f;
		tileManager.fYspace = 0.7f;
		return tileManager.gameObject;
	}
}
