/*
 * Drives the on-screen text for a level. Every frame it copies the remaining points and pies from
 * ScoreManager into two labels. setupLevel fills the intro labels from a LevelData and picks one
 * random hint. hideIntro switches from the intro camera to the game camera, turns the blur off and
 * deactivates the intro objects, while hideEverything only turns the blur back on.
 */
using UnityEngine;
using System.Collections;

public class UpdateGUI : MonoBehaviour
{
	public GUIText guiPoints;
	public GUIText guiPies;
	public GUIText guiLevelName;
	public GUIText guiLevelDetails;
	
	public CameraBlur cameraBlur;
	public Camera camIntro;
	public Camera camGame;
	
	public GUIText introClowns;
	public GUIText introPies;
	public GUIText introPoints;
	public GUIText introHint;
	
	public GameObject[] introHide;
	/// <summary>
	/// setupLevel appends all fifteen hints on every call, so the list grows, but each hint keeps
	/// an equal share.
	/// </summary>
	public ArrayList hints = new ArrayList();

	// Update is called once per frame
	void Update ()
	{
		// Concatenating with an empty string turns the number into text; polling every frame keeps
		// the labels current without any callback.
		guiPoints.text = "" + ScoreManager.instance.getPointsRemaining();
		guiPies.text = "" + ScoreManager.instance.getPiesRemaining();
	}
	
	public void setupLevel(LevelData levelData)
	{
		hints.Add("Hint:  Press R to reset\nthe level at any time.");
		hints.Add("Some political activists use\ncream pies as a weapon\nof protest.  Delicious.");
		hints.Add("Hint:  Air combos are worth\ntwo points.  Fire in volleys\nof two pies.");
		hints.Add("Hint:  Get a clown to touch\nthe back wall before the\nground for bonus points.");
		hints.Add("This game was made in two\nmaddening weeks.  Enjoy!\nWe sure did.");
		hints.Add("There are 47 levels in\nI Hate Clowns.\n(And 47 terrible puns.)");
		hints.Add("A single pie is a tragedy.\nA million pies is a statistic.");
		hints.Add("Speak softly and carry a\nbig pie; you will go far.");
		hints.Add("I know why you pie, but\nit is something I can never\ndo.");
		hints.Add("Hint:  Points count down,\nnot up.");
		hints.Add("Hint:  Actually look at the\nclown and pie counts for a\nlevel.  Pies may be limited.");
		hints.Add("If at first you don't succeed,\npie, pie again.");
		hints.Add("We spent a lot of time\nthinking up puns for IHC.\nIt was time well spent.");
		hints.Add("This game was made with\nUnity, a neat 3D engine.\nCheck it out at unity3d.com");
		hints.Add("Hint:  You get two points if\nthe ball hits a clown.");
		// Integer Random.Range excludes its upper bound, so with fifteen hints the index runs from
		// 0 to 14.
		introHint.text = hints[Random.Range(0, hints.Count)] as string;
		
		guiLevelName.text = levelData.name;
		// Adding one makes the display one-based, so level index 0 shows as "(Level 1)".
		guiLevelDetails.text = "(Level " + (LevelNormalSkeet.instance.getCurrentLevel()+1) + ")";
		introClowns.text = "" + levelData.clownsTotal;
		introPies.text = "" + levelData.pies;
		introPoints.text = "" + levelData.pointsNeeded;
	}
	
	public void hideIntro()
	{
		guiLevelName.gameObject.active = false;
		guiLevelDetails.gameObject.active = false;
		
		cameraBlur.TurnOff();
		
		// The game camera is enabled and the intro camera disabled, so only the game view renders
		// from then on.
		camGame.enabled = true;
		camIntro.enabled = false;
		foreach(GameObject go in introHide)
		{
			go.active = false;
		}
		
	}
	
	public void hideEverything()
	{
		// Only the blur changes here; the cameras, labels and intro objects keep their current
		// state.
		cameraBlur.TurnOn();
	}
}
