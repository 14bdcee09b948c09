/*
 * Sets up the scooping screen. It clears the static isScooped flag that ObjectScoopScript reads,
 * tints every ice cream with the chosen flavor, and sets Decorations as the next screen.
 */
using UnityEngine;

public class IcecreamScreen8Manager : MonoBehaviour {

	public Renderer[] icecreamRenderers;

	private Color icecreamColor;

	void Start () {

		isScooped = false;
		icecreamColor = IcecreamFlavorSelectionScreenScript.instance.colors [IcecreamFlavorSelectionScreenScript.instance.currentItemIndex];
		for (int i = 0; i < icecreamRenderers.Length; i++) {
			icecreamRenderers [i].material.SetColor ("_TintColor", icecreamColor);
		}

		GamePlayCommonGUI.instance.nextScreenType = GamePlayCommonGUI.ScreenType.Decorations;
	}

	public static bool isScooped = false;
}
