/*
 * Controls the shared selection panel, which slides between a back and a forward position, and
 * fills its scroll view with item prefabs for the active selection step. Each Set...Screen method
 * picks a prefab and a grid size and records the screen type. The single-choice steps also show
 * the top tab button with that step's graphic and slide the panel in after a delay. Within this
 * class, BringItForward and BringItBack are the methods that tween the panel and flip isShown.
 * isShown is what other scripts read to know whether the panel is out.
 */
using System.Collections;
using UnityEngine;

public class SelectionScreenScript : MonoBehaviour
{
    /// <summary>
    /// Kinds of selection step; each Set...Screen method stores one in currentScreentype.
    /// </summary>
    public enum CurrentScreenType
    {
        None,
        BackGround,
        DrawOn,
        Topping,
        YoghurtCup,
        YoghurtFlavor, 
        Flavor,
        CocoaMugs,
        SodaBottle,
        SodaGlass,
        PopsicleMould,
        PopsicleTopping,
        IcecreamFlavor, 
        WhippedCream,
        Decorations
    }

    /// <summary>
    /// Assigned in Awake, so other scripts can rely on it from their Start but not from their own
    /// Awake.
    /// </summary>
    public static SelectionScreenScript instance = null;

    public string flavorScreen = "Nothing";
    public UIScrollView scrollView;
    public GameObject backDrop;


    /// <summary>
    /// True from the moment BringItForward is called until BringItBack is called, not from when a
    /// tween finishes.
    /// </summary>
    public bool isShown = false;
    /// <summary>
    /// Both positions are at x 100; the back position is 5 units higher on y than the forward one.
    /// </summary>
    private Vector3 forwardPosition = new Vector3(100f, 100f, 0f);
    private Vector3 backPosition = new Vector3(100f, 105f, 0f);

    public GameObject myButton;

    public GameObject currentBackGroundItem;
    public GameObject currentDrawOnItem;
    public GameObject currentToppingItem;
    public GameObject yoghurtCupItem;
    public GameObject icecreamFlavorItem;
    public GameObject sodaBottleItem;
    public GameObject sodaGlassItem;
    /// <summary>
    /// Enabled whenever the panel is brought forward, and disabled 0.5 s after it is sent back.
    /// </summary>
    public BoxCollider touchCollider;


    public GameObject flavorItem;
    public GameObject yoghurtFlavorItem;
    public GameObject cocoaMugItem;
    public GameObject whippedCream;
    public GameObject popsicleMouldItem;
    public GameObject popsicleToppingItem;

    public CurrentScreenType currentScreentype;
    /// <summary>
    /// Set true by the horizontal single-row screens; nothing in this class sets it false again.
    /// </summary>
    public bool neverShowClose = false;
    public GameObject pulsatingButton;

    public PopulateItemsInScrollView itemPopulationScript;

    public GameObject backgroundTopTabGFX;
    public GameObject drawOnsTopTabGFX;
    public GameObject toppingsTopTabButtonGFX;

    /// <summary>
    /// Grid size chosen per game type by the three decor screens. A game type not listed in a
    /// switch keeps the previous values, which start at 0.
    /// </summary>
    private int row;
    private int col;

    void Awake()
    {
        instance = this;
        myButton.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        // Starts retracted with the touch collider off, wherever the object was placed in the
        // scene.
        transform.position = backPosition;
        touchCollider.enabled = false;
    }

    public void SetBackGroundScreen()
    {
        // Each listed game type gets 11 rows of 3 columns here, so 33 slots.
        switch (Game.gameType)
        {
            case GameType.FrozenYoghurtMaker:
                row = 11;
                col = 3;
                break;
            case GameType.ColdCandyRocksMaker:
                row = 11;
                col = 3;
                break;
            case GameType.PopsiclesMaker:
                row = 11;
                col = 3;
                break;
            case GameType.FrozenHotCocoaMaker:
                row = 11;
                col = 3;
                break;
            case GameType.SodaSlushieMaker:
                row = 11;
                col = 3;
                break;
            case GameType.IcecreamMaker:
                row = 11;
                col = 3;
                break;
        }
        // PopulateItems takes columns before rows; for SodaSlushieMaker this passes 3 and 11.
        itemPopulationScript.PopulateItems(currentBackGroundItem, col, row);
        currentScreentype = CurrentScreenType.BackGround;
    }

    public void SetDrawOnScreen()
    {
        // Rows differ by game type: SodaSlushieMaker gets 5 rows of 3, giving 15 slots.
        switch (Game.gameType)
        {
            case GameType.FrozenYoghurtMaker:
                row = 4;
                col = 3;
                break;
            case GameType.ColdCandyRocksMaker:
                row = 9;
                col = 3;
                break;
            case GameType.PopsiclesMaker:
                row = 10;
                col = 3;
                break;
            case GameType.FrozenHotCocoaMaker:
                row = 7;
                col = 3;
                break;
            case GameType.SodaSlushieMaker:
                row = 5;
                col = 3;
                break;
            case GameType.IcecreamMaker:
                row = 6;
                col = 3;
                break;
        }
        itemPopulationScript.PopulateItems(currentDrawOnItem, col, row);
        currentScreentype = CurrentScreenType.DrawOn;
    }

    public void SetToppingsScreen()
    {
        // IcecreamMaker gets the largest grid here, 15 rows of 3, or 45 slots.
        switch (Game.gameType)
        {
            case GameType.FrozenYoghurtMaker:
                row = 8;
                col = 3;
                break;
            case GameType.ColdCandyRocksMaker:
                row = 13;
                col = 3;
                break;
            case GameType.PopsiclesMaker:
                row = 7;
                col = 3;
                break;
            case GameType.FrozenHotCocoaMaker:
                row = 7;
                col = 3;
                break;
            case GameType.SodaSlushieMaker:
                row = 8;
                col = 3;
                break;
            case GameType.IcecreamMaker:
                row = 15;
                col = 3;
                break;
        }
        itemPopulationScript.PopulateItems(currentToppingItem, col, row);
        currentScreentype = CurrentScreenType.Topping;
    }

    public void SetYoghurtCupScreen()
    {
        // Unlike the decor screens, this shows the top tab with the step's own graphic and brings
        // the panel in by itself.
        myButton.SetActive(true);
        myButton.GetComponent<UITexture>().mainTexture = FrozenYoghurtCupSelectionScreenScript.instance.topTabGFX;
        itemPopulationScript.PopulateItems(yoghurtCupItem, 3, 4);
        currentScreentype = CurrentScreenType.YoghurtCup;
        // Together with the 0.5 s wait inside _BringItforward, the panel starts moving about 1 s
        // after this call.
        Invoke("BringItForward", 0.5f);
    }

    public void SetYoghurtFlavorScreen()
    {
        myButton.SetActive(true);
        myButton.GetComponent<UITexture>().mainTexture = FlavorSelectionScreenScript.instance.topTabGFX;
        itemPopulationScript.PopulateItems(yoghurtFlavorItem, 3, 4);
        currentScreentype = CurrentScreenType.Flavor;
        Invoke("BringItForward", 0.5f);
    }

    public void SetFlavorScreen()
    {
        myButton.SetActive(true);
        myButton.GetComponent<UITexture>().mainTexture = FlavorSelectionScreenScript.instance.topTabGFX;
        itemPopulationScript.PopulateItems(flavorItem, 3, 3);
        currentScreentype = CurrentScreenType.Flavor;
        Invoke("BringItForward", 0.5f);
    }

    public void SetIcecreamFlavorScreen()
    {
        myButton.SetActive(true);
        myButton.GetComponent<UITexture>().mainTexture = IcecreamFlavorSelectionScreenScript.instance.topTabGFX;
        itemPopulationScript.PopulateItems(icecreamFlavorItem, 3, 3);
        currentScreentype = CurrentScreenType.IcecreamFlavor;
        Invoke("BringItForward", 0.5f);
    }

    public void SetSodaBottleScreen()
    {
        myButton.SetActive(true);
        myButton.GetComponent<UITexture>().mainTexture = SodaBottleSelectionScreenScript.instance.topTabGFX;
        // Horizontal mode: the backdrop is hidden and items form one row of 8 spaced 280 apart at
        // startingPos.y 0. These settings stay on scrollView and itemPopulationScript, because no
        // Set method here puts them back.
        backDrop.SetActive(false);
        scrollView.movement = UIScrollView.Movement.Horizontal;
        itemPopulationScript.xGap = 280f;
        itemPopulationScript.startingPos.y = 0;
        itemPopulationScript.PopulateItems(sodaBottleItem, 8, 1);
        currentScreentype = CurrentScreenType.SodaBottle;
        neverShowClose = true;
        Invoke("BringItForward", 0.5f);
    }

    public void SetSodaGlassScreen()
    {
        myButton.SetActive(true);
        myButton.GetComponent<UITexture>().mainTexture = SodaGlassSelectionScreenScript.instance.topTabGFX;
        backDrop.SetActive(false);
        scrollView.movement = UIScrollView.Movement.Horizontal;
        itemPopulationScript.xGap = 280f;
        itemPopulationScript.startingPos.y = 0;
        itemPopulationScript.PopulateItems(sodaGlassItem, 8, 1);
        currentScreentype = CurrentScreenType.SodaGlass;
        neverShowClose = true;
        Invoke("BringItForward", 0.5f);
    }

    public void SetPopsicleMouldScreen()
    {
        myButton.SetActive(true);
        myButton.GetComponent<UITexture>().mainTexture = PopsicleMouldSelectionScreenScript.instance.topTabGFX;
        backDrop.SetActive(false);
        scrollView.movement = UIScrollView.Movement.Horizontal;
        itemPopulationScript.xGap = 320f;
        itemPopulationScript.startingPos.y = 0;
        // Nine moulds in one row, spaced 320 apart, wider than the soda screens.
        itemPopulationScript.PopulateItems(popsicleMouldItem, 9, 1);
        currentScreentype = CurrentScreenType.PopsicleMould;
        neverShowClose = true;
        Invoke("BringItForward", 0.5f);
    }

    public void SetCocoaMugsScreen()
    {
        myButton.SetActive(true);
        myButton.GetComponent<UITexture>().mainTexture = FrozenHotCocoaMugSelectionScript.instance.topTabGFX;
        itemPopulationScript.PopulateItems(cocoaMugItem, 3, 3);
        currentScreentype = CurrentScreenType.CocoaMugs;
        Invoke("BringItForward", 0.5f);
    }

    public void SetWhippedCreamScreen()
    {
        myButton.SetActive(true);
        myButton.GetComponent<UITexture>().mainTexture = WhippedCreamSelectionScreenScript.instance.topTabGFX;
        itemPopulationScript.PopulateItems(whippedCream, 3, 3);
        currentScreentype = CurrentScreenType.WhippedCream;
        Invoke("BringItForward", 0.5f);
    }

    public void SetPopsicleToppingScreen()
    {
        myButton.SetActive(true);
        myButton.GetComponent<UITexture>().mainTexture = PopsicleToppingSelectionScreenScript.instance.topTabGFX;
        itemPopulationScript.PopulateItems(popsicleToppingItem, 3, 3);
        currentScreentype = CurrentScreenType.PopsicleTopping;
        Invoke("BringItForward", 0.5f);
    }

    public void OnDecorSelectionButtonClicked(Transform go)
    {
        Debug.Log("name =" + go.name);
        // The button's name chooses which selection script the mystery button calls and which grid
        // is filled. Any other name only toggles the panel.
        switch (go.name)
        {
            case "Selection_Left_Button":
                GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = BackGroundSelectionScreenScript.instance;
                SetBackGroundScreen();
                break;

            case "Selection_Center_Button":
                GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = DrawOnSelectionScreenScript.instance;
                SetDrawOnScreen();
                break;

            case "Selection_Right_Button":
                GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = ToppingsSelectionScreenScript.instance;
                SetToppingsScreen();
                break;
        }

        // The toggle comes after the grid is refilled, so clicking a decor button while the panel
        // is out sends it back.
        if (isShown)
        {
            BringItBack();
        }
        else
        {
            BringItForward();
        }
    }

    public void StopPulsatingTopTab()
    {
        myButton.GetComponent<TweenScale>().enabled = false;
    }

    public void StartPulsatingTopTab()
    {
        myButton.GetComponent<TweenScale>().enabled = true;
    }

    public void MyButtonClicked()
    {
        AudioManager.Play("buttons");

        // Sets the shared iTween default before toggling; BringItForward sets the same value
        // itself.
        iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
        if (isShown)
        {
            BringItBack();
        }
        else
        {
            BringItForward();
        }
    }

    public void BringItForward()
    {
        RefreshScrollMenus();
        touchCollider.enabled = true;
        // Stops any move still running on the panel, so the forward move does not compete with an
        // unfinished back move.
        iTween.Stop(gameObject);
        iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
        StartCoroutine(_BringItforward());
        isShown = true;
    }

    /// <summary>
    /// Because of this wait, isShown is already true while the panel is still at its old position.
    /// </summary>
    IEnumerator _BringItforward()
    {
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(gameObject, forwardPosition, 1f);
    }

    public void CloseButtonClicked()
    {
        AudioManager.Play("buttons");
        BringItBack();

    }

    public void BringItBack()
    {
        // No delay here, unlike the forward path, so the panel starts moving back at once.
        iTween.Stop(gameObject);
        iTween.MoveTo(gameObject, backPosition, 1f);
        isShown = false;
        RefreshScrollMenus();
        Invoke("ShowCloseButton", .5f);
    }

    private void RefreshScrollMenus()
    {
        // Clears the static item counters of the three decor item types, but only when the next
        // screen is Decorations or Eating; otherwise they keep counting.
        if (GamePlayCommonGUI.instance.nextScreenType == GamePlayCommonGUI.ScreenType.Decorations || GamePlayCommonGUI.instance.nextScreenType == GamePlayCommonGUI.ScreenType.Eating)
        {
            BackGroundItem.noOfItemsGenerated = 0;
            DrawOnItem.noOfItemsGenerated = 0;
            ToppingItem.noOfItemsGenerated = 0;
        }

    }

    /// <summary>
    /// Called 0.5 s after BringItBack. It only disables the touch collider.
    /// </summary>
    void ShowCloseButton()
    {
        touchCollider.enabled = false;
    }
}
