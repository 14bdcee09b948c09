/*
 * Supplies topping textures and places toppings on the current screen. Awake sizes the texture
 * array to itemsCount. Start loads each texture from initialPath plus a number and registers
 * toppingItemPrefab as the panel's topping item. Every pick, direct or mystery, shows the next
 * button and adds a new topping object, leaving earlier toppings in place.
 */
using UnityEngine;

public class ToppingsSelectionScreenScript : MonoBehaviour
{
    public static ToppingsSelectionScreenScript instance = null;
    public GameObject toppingItemPrefab;
    public GameObject toppingObjectPrefab;
    public int currentItemIndex = -1;
    public int[] currentArray;
    /// <summary>
    /// Lowered by 0.001 before each topping is placed, so each new one sits at a slightly smaller z
    /// than the one before.
    /// </summary>
    private float zDepth =- 1.05f;
    public Texture2D[] toppingTextures;
    public Texture2D topTabGFX;
    public string initialPath;

    public int itemsCount;

    void Awake()
    {
        // Replaces any array set in the inspector with itemsCount empty slots; this has to happen
        // before LoadTextures runs in Start.
        toppingTextures = new Texture2D[itemsCount];
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        if(topTabGFX)
        {
            SelectionScreenScript.instance.toppingsTopTabButtonGFX.GetComponent<UITexture>().mainTexture = topTabGFX;
        }
        LoadTextures();
        SelectionScreenScript.instance.currentToppingItem = toppingItemPrefab;
        ToppingItem.noOfItemsGenerated = 0;
    }

    void LoadTextures()
    {
        for (int i = 0; i < itemsCount; i++)
        {
            // No separator is added, so index 0 loads initialPath followed directly by 1.
            string path = initialPath + (i + 1);
            Object texture = Resources.Load(path, typeof(Texture2D));
            if (texture != null)
            {
                toppingTextures[i] = texture as Texture2D;
            }
        }
    }


    public void ItemClicked()
    {
        ItemClicked(-1);
    }

    public void ItemClicked(int itemIndex)
    {
        if (itemIndex == -1)
        {
            if (!GamePlayCommonGUI.instance.MysteryItemClicked(Variables.mysteryToppingAmount))
            {
                return;
            }

            // The mystery pick is charged with mysteryToppingAmount and ranges over every slot of
            // toppingTextures.
            itemIndex = Random.Range(0, toppingTextures.Length);
        }
        currentItemIndex = itemIndex;
        GamePlayCommonGUI.instance.nextScreenButton.SetActive(true);

        AddToppingItemOnScreen();

    }

    void AddToppingItemOnScreen()
    {
        //Add topping object texture and mesh

        float x = toppingTextures[currentItemIndex].width;
        float y = toppingTextures[currentItemIndex].height;
        // Only textures under 120 on both sides are enlarged, by the factor that makes the width
        // 128. For example, 64 by 100 becomes 128 by 200, giving a local scale of 1.28 by 2.
        if (x < 120f && y < 120f)
        {
            float incrsValue = 128f / x;
            x = x * incrsValue; y = y * incrsValue;
        }

        zDepth -= ( .001f );

        GameObject toppingObject = (GameObject)Instantiate(toppingObjectPrefab, new Vector3(0, 0, zDepth), Quaternion.identity);
        toppingObject.transform.parent = ScreenManager.instance.currentScreenObject.transform;
        toppingObject.transform.localScale = new Vector3(x / 100f, y / 100f, 1);
        toppingObject.GetComponent<Renderer>().material.mainTexture = toppingTextures[currentItemIndex];
        // Adds the running offset and then increments it, so each topping gets a higher render
        // queue than the ones placed before it.
        toppingObject.GetComponent<Renderer>().material.renderQueue = ( toppingObject.GetComponent<Renderer>().material.renderQueue ) + ( Game.currentRenderQueueIndexOffset++ );
        // The layer, also given to direct children, is changed only for SodaSlushieMaker and
        // PopsiclesMaker; other game types keep the prefab's layer.
        if(Game.gameType == GameType.SodaSlushieMaker)
        {
            toppingObject.layer = 20;
            foreach(Transform t in toppingObject.transform)
            {
                t.gameObject.layer = 20;
            }
        }

        if (Game.gameType == GameType.PopsiclesMaker)
        {
            toppingObject.layer = 16;
            foreach (Transform t in toppingObject.transform)
            {
                t.gameObject.layer = 16;
            }
        }
    }
}
