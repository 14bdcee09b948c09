/*
 * Holds the whipped cream choices. Start loads up to noOfItems textures, named Cream_1 onward,
 * from FHC/WhippedCream into whippedCreamTextures. A pick, direct or mystery, stores
 * currentItemIndex and invokes methodToInvoke by name on the registered script.
 */
using UnityEngine;

public class WhippedCreamSelectionScreenScript : MonoBehaviour
{
    public static WhippedCreamSelectionScreenScript instance = null;

    public int currentItemIndex = 0;
    public MonoBehaviour scriptToInvokeWhenItemChanged;
    public string methodToInvoke = "OnSelectionChanged";
    public int noOfItems = 9;
    public Texture2D[] whippedCreamTextures;
    public Texture2D topTabGFX;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // Resets the static count of generated whipped cream items to 0.
        WhippedCreamItem.noOfItemsGenerated = 0;
        // Replaces the inspector array with noOfItems empty slots, 9 by default, before loading.
        whippedCreamTextures = new Texture2D[noOfItems];
        SetTextures();
    }
    void SetTextures()
    {
        for (int i = 0; i < noOfItems; i++)
        {
            string path = "FHC/WhippedCream/Cream_"+(i+1).ToString();
            Texture2D myTexture = LoadTextures(path);
            if (myTexture != null)
            {
                whippedCreamTextures[i] = myTexture;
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
            // The mystery pick is charged with mysteryFlavorAmount. If MysteryItemClicked returns
            // false, the current choice is kept.
            if (!GamePlayCommonGUI.instance.MysteryItemClicked(Variables.mysteryFlavorAmount))
            {
                return;
            }
            itemIndex = Random.Range(0, noOfItems);
        }
        currentItemIndex = itemIndex;

        if (scriptToInvokeWhenItemChanged != null)
        {
            // Skipped when no script is registered, so the index still changes but no script is
            // notified.
            scriptToInvokeWhenItemChanged.Invoke( methodToInvoke, 0f );
        }

    }
}
