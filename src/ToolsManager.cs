/*
 * Shows an optional paid tool button. ShowTool sets the button's sprite or hides it. A click
 * either opens the coin store or spends the cost and invokes a configured method by name. The
 * mixing script's SetTool hides the button again.
 */
using UnityEngine;

public class ToolsManager : MonoBehaviour
{
	public static ToolsManager instance;
	
	public MonoBehaviour scriptToInvoke;
	public string methodToInvoke;
	
	public UIButton toolButton;
	UILabel toolCostLabel;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		// Briefly activated so the cost label among its children can be found, then hidden until
		// ShowTool.
		gameObject.SetActive(true);
		toolCostLabel = gameObject.GetComponentInChildren<UILabel>();
		if(toolCostLabel!=null)
			toolCostLabel.text = Variables.superMixerAmount.ToString();
		gameObject.SetActive(false);
	}

	public void ResetCoin()
	{
		Variables.superMixerAmount = 0;
		toolCostLabel = gameObject.GetComponentInChildren<UILabel>();
		if(toolCostLabel!=null)
			toolCostLabel.text = Variables.superMixerAmount.ToString();
	}
	
	public void ShowTool(string type)
	{
		if(type=="none")
		{
			gameObject.SetActive(false);
			return;
		}

		gameObject.SetActive(true);
		toolButton.normalSprite = type;
	}
	
	public void ToolClicked()
	{
		AudioManager.Play("buttons");
		// Equal coins are enough: with 5 coins and a cost of 5 the tool is bought.
		if(Game.noOfCoinsLeft<Variables.superMixerAmount)
		{
			GamePlayCommonGUI.instance.ShowCoinStore();
		}
		else
		{
			GamePlayCommonGUI.instance.ConsumeCoins(Variables.superMixerAmount);
			scriptToInvoke.Invoke(methodToInvoke,0);
		}
	}
	
	public void HideTool()
	{
		gameObject.SetActive(false);
	}
}
