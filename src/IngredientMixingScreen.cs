/*
 * Drives a mixing step in which the final mixture fills in while the spoon is stirred inside the
 * rectangle spanned by topLeft and bottomRight. Each physics tick the mixture either raises its
 * tint alpha or grows its Y scale up from zero, while itemsToFadeOut fade out and the mixing sound
 * starts or stops. Start shows the instruction and sets the mixture to empty. FixedUpdate advances
 * progress and checks for completion, and OnScreenDone then hides the tool and invokes the named
 * method on the finish script.
 */
using UnityEngine;

public class IngredientMixingScreen : MonoBehaviour 
{
	public MixingType mixingType;
	public bool shouldMoveToMix = true;
	public string methodToCallWhenFinished;
	public Transform spoon;
    public Transform finalMixtureTransform;
	public Transform topLeft;
	public Transform bottomRight;
	public Renderer finalMixture;
    public AudioSource mixingSound;
	public MonoBehaviour scriptToCallWhenFinished;
	public float mixingSpeed = 0.1f;
    public MakeObjectDraggable spoonDraggableScript;
    public Renderer[] itemsToFadeOut;
    public float CurrentAlpha { get { return currentAlpha; } }

	private bool isMixingFinished;
	private float currentAlpha;
    private float currentHeight;
    /// <summary>
    /// Read only in Scale mode, where Start replaces this default with the mixture's authored Y
    /// scale.
    /// </summary>
    private float maxHeight = 100;
    /// <summary>
    /// The authored tint alpha; Alpha mode finishes once currentAlpha reaches it.
    /// </summary>
    private float finalAlphaOfMixture;
    private Color baseColor;


    public enum MixingType
    { 
        Alpha,
        Scale
    }

	// Use this for initialization
	void Start () 
    {
		GamePlayCommonGUI.instance.ShowInstruction (Localization.Get ("Mix it up"));
        
        if (mixingType == MixingType.Alpha)
        {
            // RGB is kept from the authored tint and its alpha becomes the target; the mixture
            // then starts at currentAlpha, which is 0.
            baseColor = finalMixture.material.GetColor("_TintColor");
            finalAlphaOfMixture = baseColor.a;
            finalMixture.material.SetColor("_TintColor", new Color(baseColor.r, baseColor.g, baseColor.b, currentAlpha));
        }
        else
        {
            baseColor = finalMixture.material.GetColor("_TintColor");
            finalAlphaOfMixture = baseColor.a;
            // The authored Y scale becomes the full height, and the mixture is flattened to 0 so
            // it grows from nothing.
            maxHeight = finalMixtureTransform.localScale.y;
            finalMixtureTransform.localScale = new Vector3(finalMixtureTransform.localScale.x, 0, finalMixtureTransform.localScale.z); 
        }

	}
	
	void FixedUpdate () 
    {
		if (isMixingFinished)
			return;
		
        if (IsInsideMixingArea(spoon))
        {
            // isMoving comes from MakeObjectDraggable's periodic movement check, so a spoon held
            // still inside the area does not mix unless shouldMoveToMix is false.
            if (spoonDraggableScript.isMoving || !shouldMoveToMix)
            {
                if (mixingType == MixingType.Alpha)
                {
                    // Progress is frame-time based: with mixingSpeed 0.1 and a target alpha of
                    // 0.5, about 5 seconds of stirring finishes the step.
                    currentAlpha += Time.deltaTime * mixingSpeed;
                    finalMixture.material.SetColor("_TintColor", new Color(baseColor.r, baseColor.g, baseColor.b, currentAlpha));

                    if (mixingSound && !mixingSound.isPlaying)
                        mixingSound.Play();

                    for (int i = 0; i < itemsToFadeOut.Length; i++)
                    {
                        Color color = itemsToFadeOut[i].material.GetColor("_TintColor");
                        // Faded items use target minus current, so they reach 0 just as the
                        // mixture reaches its target; for example, a target of 0.5 and a current
                        // of 0.2 gives 0.3.
                        itemsToFadeOut[i].material.SetColor("_TintColor", new Color(color.r, color.g, color.b, finalAlphaOfMixture - currentAlpha));
                    }
                }
                else
                {
                    currentHeight += Time.deltaTime * mixingSpeed;
                    finalMixtureTransform.localScale = new Vector3(finalMixtureTransform.localScale.x, currentHeight, finalMixtureTransform.localScale.z);

                    if (mixingSound && !mixingSound.isPlaying)
                        mixingSound.Play();

                    // Faded items go from alpha 0.5 at height 0 down to 0 at full height; for
                    // example, height 0.3 of a max of 1.2 gives 0.5 * 0.75 = 0.375.
                    currentAlpha = 0.5f * (1 - (currentHeight / maxHeight));

                    for (int i = 0; i < itemsToFadeOut.Length; i++)
                    {
                        Color color = itemsToFadeOut[i].material.GetColor("_TintColor");
                        itemsToFadeOut[i].material.SetColor("_TintColor", new Color(color.r, color.g, color.b, currentAlpha));

                    }
                }
            }
            else
            {
                if (mixingSound && mixingSound.isPlaying)
                    mixingSound.Stop();
            }
        }
        else
        {
            if (mixingSound && mixingSound.isPlaying)
                mixingSound.Stop();
        }

        // This check runs every tick, even with the spoon outside the area; isMixingFinished makes
        // the early return stop it after the first success.
        if (mixingType == MixingType.Alpha)
        {
            if (currentAlpha >= finalAlphaOfMixture)
            {
                OnScreenDone();
            }
        }
        else
        {
            // The test is strict, so the mixture ends slightly above maxHeight by at most one
            // tick's growth.
            if (currentHeight > maxHeight)
            {
                OnScreenDone();
            }
        }
	}

	/// <summary>
	/// Compares world X and Y only, with exclusive bounds; topLeft must lie left of and above
	/// bottomRight, otherwise this never returns true.
	/// </summary>
	bool IsInsideMixingArea (Transform go) 
    {
		if (go.position.x > topLeft.position.x) 
        {
			if (go.position.x < bottomRight.position.x) 
            {
				if (go.position.y < topLeft.position.y)
                {
					if (go.position.y > bottomRight.position.y)
                    {
						return true;
					}
				}
			}
		}
		return false;
	}

	public void OnScreenDone()
    {
		// Set first, so FixedUpdate returns early and no further progress or repeat completion
		// happens.
		isMixingFinished = true;

        ToolsManager.instance.HideTool ();

		if (mixingSound && mixingSound.isPlaying)
			mixingSound.Stop ();
		if (scriptToCallWhenFinished != null) 
        {
			// The method is looked up by name with zero delay, so a misspelled name is not caught
			// at compile time.
			scriptToCallWhenFinished.Invoke (methodToCallWhenFinished, 0);
		}
	}

}
