// Stand-in for the NGUI plug-in's widgets and controls: they hold their values and draw nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	// Without atlas data the size stays; as NGUI does, the position snaps to whole pixels.
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
		Vector3 ls = transform.localScale;
		transform.localScale = new Vector3(Mathf.Sign(ls.x), Mathf.Sign(ls.y), 1f);
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIAtlas : MonoBehaviour
{
	public UIAtlas replacement;
}

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
}

public class UIButton : MonoBehaviour
{
	string mNormalSprite;

	// The button's own sprite shows the normal sprite.
	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null)
			{
				sprite.spriteName = value;
			}
		}
	}
}

public class UIToggle : MonoBehaviour
{
	public bool value;
}

public class UISlider : MonoBehaviour
{
	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UIPlaySound : MonoBehaviour
{
}

public class UICamera : MonoBehaviour
{
	public bool useMouse = true;
	public bool useTouch = true;
	Camera mCam;

	public Camera cachedCamera
	{
		get
		{
			if (mCam == null)
			{
				mCam = GetComponent<Camera>();
			}
			return mCam;
		}
	}
}
