/*
 * Switches the mixing screen from the spoon to a bought tool: the tool's sound replaces the mixing
 * sound, mixing speed doubles, the tool image replaces the spoon and the tool offer is hidden. The
 * tool's mouse callbacks are pointed here for its animation.
 */
using UnityEngine;

public class MixingScript : MonoBehaviour 
{
	public IngredientMixingScreen ingredientMixScript;
	public GameObject spoonImage;
	public GameObject toolImage;
	public PackedSprite toolAnimation;
	public MouseEventCallBack toolMouseEventScript;
	public AudioSource toolSound;
	
	// Use this for initialization
	void Start () {
		toolMouseEventScript.scriptToInvokeOnMouseDown = this;
		toolMouseEventScript.scriptToInvokeOnMouseUp = this;
	}
	
	public void SetTool()
	{
		ingredientMixScript.mixingSound = toolSound;
		ingredientMixScript.mixingSpeed*=2;
		spoonImage.SetActive(false);
		toolImage.SetActive(true);

		ToolsManager.instance.HideTool();
	}
	
	public void PlayToolAnimation()
	{
		toolAnimation.PlayAnim(0);
	}
	
	public void StopToolAnimation()
	{
		toolAnimation.StopAnim();
	}
}
