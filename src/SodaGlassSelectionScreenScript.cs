/*
 * Holds the soda glass choices the same way as the bottle script. Up to noOfItems textures are
 * loaded from the Glass folder into bottleTexture. A pick, direct or mystery, stores the index and
 * notifies the registered script by method name.
 */
using UnityEngine;

public class SodaGlassSelectionScreenScript : MonoBehaviour
{
    public static SodaGlassSelectionScreenScript instance = null;

    public int currentItemIndex = 0;
    public MonoBehaviour scriptToInvokeWhenItemChanged;
    public string methodToInvoke = "OnSelectionChanged";
    public int noOfItems = 8;
    internal Texture2D[] bottleTexture;
    public Texture2D topTabGFX;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // Resets the static count of generated glass items to 0 each time this script starts.
        SodaGlassItem.noOfItemsGenerated = 0;
        bottleTexture = new Texture2D[noOfItems];
        SetTextures();
    }
    void SetTextures()
    {
        for (int i = 0; i < noOfItems; i++)
        {
            // Glass_1 fills index 0; resource numbers that fail to load leave null slots.
            string path = "SodaSlushie/Glass/Glass_" + (i + 1).ToString();
            Texture2D myTexture = LoadTextures(path);
            if (myTexture != null)
            {
                bottleTexture[i] = myTexture;
            }
        }
    }

    Texture2D LoadTextures(string texturePath)
    {
        Object texture = Resources.Load(texturePath, typeof(Texture2D));
        if (texture != null)
        {
            return texture as Texture2D;
        }
        else
            return null;
    }

    public void ItemClicked()
    {
        ItemClicked(-1);
    }

    public void ItemClicked(int itemIndex)
    {
        if (itemIndex == -1)
        {
            if (!GamePlayCommonGUI.instance.MysteryItemClicked(Variables.mysteryFlavorAmount))
            {
                return;
            }
            // Reached only after MysteryItemClicked agrees. The int upper bound is excluded, so
            // this gives 0 to noOfItems - 1.
            itemIndex = Random.Range(0, noOfItems);
        }
        currentItemIndex = itemIndex;

        if (scriptToInvokeWhenItemChanged != null)
        {
            // The callback is looked up by name, so the registered script needs a method named by
            // methodToInvoke.
            scriptToInvokeWhenItemChanged.Invoke( methodToInvoke, 0f );
        }
    }
}
