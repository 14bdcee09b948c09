/*
 * Pulses this object's scale forever between initialScale times (1 + p/100) and (1 - p/100), where
 * p is zoomPercentage. With p = 10 and a unit scale, it moves between 1.1 and 0.9. After delay
 * seconds, ZoomIn and ZoomOut each start an iTween scale lasting zoomInDuration and schedule the
 * other, so the loop runs until the object goes away.
 */
using UnityEngine;

public class ZoomInZoomOutEffect : MonoBehaviour {
	public enum EffectType
	{
		Smooth,
		Alert
	}

	public EffectType effectType;

	public float delay = 0.1f;
	private iTween.EaseType ease;
	public int zoomPercentage = 10;
	public float zoomInDuration = 1f;		
	private Vector3 initialScale;
	private Vector3 maxScale;
	private Vector3 minScale;

	iTween.EaseType smooth = iTween.EaseType.easeInSine;
	iTween.EaseType alert = iTween.EaseType.linear;

	// Use this for initialization
	void Start () {
		initialScale = transform.localScale;

		// iTween.Defaults.easeType is shared by every later iTween call, so this choice also
		// applies to tweens started by other scripts.
		if(effectType==EffectType.Smooth)
			iTween.Defaults.easeType = smooth;

		if(effectType==EffectType.Alert)
			iTween.Defaults.easeType = alert;

		Invoke("StartEffect",delay);
	}

	/// <summary>
	/// New limits apply from the next leg of the pulse. A value of 100 makes the low point zero
	/// scale.
	/// </summary>
	internal void ChangeZoom(int zoom)
	{
		zoomPercentage = zoom;
		maxScale = initialScale * (1+ zoomPercentage*0.01f);
		minScale = initialScale *(1- zoomPercentage*0.01f);
	}

	void StartEffect()
	{
		maxScale = initialScale * (1+ zoomPercentage*0.01f);
		minScale = initialScale *(1- zoomPercentage*0.01f);
		Invoke("ZoomIn",0);
	}
	
	void ZoomIn()
	{
		iTween.ScaleTo(this.gameObject, maxScale, zoomInDuration);
		Invoke("ZoomOut",zoomInDuration);
	}

	
	void ZoomOut()
	{
		iTween.ScaleTo(this.gameObject, minScale, zoomInDuration);
		Invoke("ZoomIn",zoomInDuration);
	}
}
