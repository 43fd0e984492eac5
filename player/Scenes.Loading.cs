using UnityEngine;

/// <summary>
/// The Loading scene (a tip, then the Game scene) and the Tools scene (the scripts that have no place
/// in the game's flow).
/// </summary>
public static partial class Scenes
{
	static void BuildLoading()
	{
		CSLoadGamePlay loader = Add<CSLoadGamePlay>(Obj("LoadingScreen"));
		loader.gameScene = "Game";
		loader.tipText = Label("LoadingTip", loader.gameObject);
	}

	static void BuildTools()
	{
		Add<ClearPrefs>(Obj("ClearPrefs"));
		Add<webLoad>(Obj("WebLoad"));

		severalPositions stepper = Add<severalPositions>(Obj("SeveralPositions"));
		stepper.smooth = 2f;

		RampChanger rampChanger = Add<RampChanger>(Obj("RampChanger"));
		rampChanger.ramps = new GameObject[3];
		for (int i = 0; i < rampChanger.ramps.Length; i++)
		{
			rampChanger.ramps[i] = Label("Ramp" + (i + 1), rampChanger.gameObject, "Ramp " + (i + 1)).gameObject;
			rampChanger.ramps[i].SetActive(i == 0);
		}

		PuzzleCellUI puzzleCell = Add<PuzzleCellUI>(Obj("PuzzleCell"));
		puzzleCell.unlockUI = Label("PuzzleUnlockPanel", puzzleCell.gameObject, "Puzzle cell unlocked").gameObject;
		puzzleCell.unlockUI.SetActive(false);

		Add<rotateObject>(Obj("RotatingObject"));
	}
}
