/*
 * Steps through a maker's screens. Awake loads every prefab in one Resources folder, plus a
 * trailing EatingScreen, into screensPrefabs and sets Game.gameType from the folder name, and
 * Start instantiates screen 0. LoadNextScreen slides the current screen out to the left and the
 * next one in from the right, while LoadEatingScreen first moves the current screen's children
 * into the eating screen. After each new screen appears, CheckAudios re-applies the mute settings
 * to all audio sources and UIPlaySound components.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ScreenManager : MonoBehaviour
{
    // Static singleton property
    public static ScreenManager instance;

    // Public variables 
    internal GameObject[] screensPrefabs;
    public string folderName;
    public int currentScreenIndex;
    internal GameObject currentScreenObject;
    public bool isMakerMultiLayered;

    // Private Variables
    private GameObject eatingScreen;

    /// <summary>
    ///     Awake initilize instance etc
    /// </summary>
    void Awake()
    {
        // Both branches leave the index at 0, so every scene load starts at the first screen.
        currentScreenIndex = 0;
        if (MainMenuScreenHandler.isMainMenuLoaded)
        {
            currentScreenIndex = 0;
        }
        instance = this;
        GetScreensFromResource();
        SetGameType();
    }

    /// <summary>
    /// Sets the of game type
    /// </summary>
    private void SetGameType()
    {
        // An unknown folder name leaves Game.gameType unchanged.
        switch (folderName)
        {
            case "FrozenYogurtMakerPrefabs":
                Game.gameType = GameType.FrozenYoghurtMaker;
                break;
            case "IcecreamMakerPrefabs":
                Game.gameType = GameType.IcecreamMaker;
                break;
            case "FrozenHotCocoaMakerPrefabs":
                Game.gameType = GameType.FrozenHotCocoaMaker;
                break;
            case "SodaSlushieMakerPrefabs":
                Game.gameType = GameType.SodaSlushieMaker;
                break;
            case "PopsicleMakerPrefabs":
                Game.gameType = GameType.PopsiclesMaker;
                break;
            case "ColdCandyRocksPrefabs":
                Game.gameType = GameType.ColdCandyRocksMaker;
                break;
        }
        print(Game.gameType);
    }

    /// <summary>
    ///     Loads the prefabs in resources
    /// </summary>
    private void GetScreensFromResource()
    {
        UnityEngine.Object[] result = Resources.LoadAll("_MakerPrefabs/" + folderName);
        // The array has one extra slot, so the eating screen always takes the last index: with 7
        // maker prefabs it sits at index 7.
        screensPrefabs = new GameObject[result.Length + 1];
        for (int i = 0; i < result.Length; i++)
        {
            // The cast throws if the folder holds any asset that is not a GameObject.
            screensPrefabs[i] = (GameObject)result[i];
        }

        UnityEngine.Object eating = Resources.Load("_MakerPrefabs/EatingScreen"
                                        );
        screensPrefabs[screensPrefabs.Length - 1] = (GameObject)eating;
    }

    void Start()
    {
        currentScreenObject = (GameObject)Instantiate(screensPrefabs[currentScreenIndex], Vector3.zero, Quaternion.identity);
        Invoke("CheckAudios", 0.1f);
    }

    /// <summary>
    ///     Loads the next screen in the maker
    /// </summary>
    internal void LoadNextScreen()
    {
        // Move out the current screen
        iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
        currentScreenIndex++;
        // The old screen slides to x = -6 over 1 s and is destroyed as the tween ends; the new one
        // starts at x = 6 and slides to the origin.
        iTween.MoveTo(currentScreenObject, new Vector3(-6, 0, 0), 1);
        Destroy(currentScreenObject, 1.0f);

        // Add the new screen
        currentScreenObject = (GameObject)Instantiate(screensPrefabs[currentScreenIndex], new Vector3(6, 0, 0), Quaternion.identity);
        iTween.MoveTo(currentScreenObject, new Vector3(0, 0, 0), 1);
        Invoke("CheckAudios", 0.1f);
    }

    /// <summary>
    ///     Loads the eating screen
    /// </summary>
    internal void LoadEatingScreen()
    {
        // The eating prefab sits in the final slot, so this loads it only if the index was second
        // to last.
        currentScreenIndex++;
        // Get the layer
        Transform currentScreen = currentScreenObject.transform;
        // Load Eating screen
        eatingScreen = (GameObject)Instantiate(screensPrefabs[currentScreenIndex].gameObject, Vector3.zero, Quaternion.identity);

        // Proper placement
        while (currentScreen.childCount > 0)
        {
            // Always takes child 0 because reparenting removes it from currentScreen, so the loop
            // ends once the screen is empty; each moved child gets layer 20 (soda slushie
            // toppings) or 12 and has its collider disabled.
            Transform child = currentScreen.GetChild(0);
            child.parent = eatingScreen.transform;
            if (Game.gameType == GameType.SodaSlushieMaker && child.tag == "ToppingObject")
            {
                child.gameObject.layer = 20;
            }
            else
            {
                child.gameObject.layer = 12;
            }

            if (child.gameObject.GetComponent<Collider>() != null)
            {
                child.gameObject.GetComponent<Collider>().enabled = false;
            }
        }

        // Proper Placement yet again
        eatingScreen.transform.position = new Vector3(6, 0, 0);
        // The eating screen's cameras are detached and pinned at (0,0,-5), so they stay put while
        // the screen slides in from x = 6.
        eatingScreen.GetComponent<EatingScreenScript>().myCamera.transform.parent = null;
        eatingScreen.GetComponent<EatingScreenScript>().myCamera.transform.position = new Vector3(0, 0, -5);
        // Only multi-layered makers detach myCamera2 as well.
        if (isMakerMultiLayered)
        {
            eatingScreen.GetComponent<EatingScreenScript>().myCamera2.transform.parent = null;
            eatingScreen.GetComponent<EatingScreenScript>().myCamera2.transform.position = new Vector3(0, 0, -5);
        }

        // Move it
        StartMovement();
    }

    /// <summary>
    ///     Checks the audio of the next object and mutes them when needed
    /// </summary>
    void CheckAudios()
    {
        // Music sources are muted when musicStatus is not 1 and otherwise left as they are; other
        // sources follow soundStatus, muted at 0 and unmuted otherwise. Sources without a clip are
        // skipped.
        AudioSource[] audios = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
        for (int i = 0; i < audios.Length; i++)
        {
            if (!audios[i].clip)
                continue;

            if (audios[i].CompareTag("Music"))
            {
                if (AudioSettingsNGUI.musicStatus == 1)
                {
                    continue;
                }
                audios[i].mute = true;
            }
            else
            {
                if (AudioSettingsNGUI.soundStatus == 0)
                {
                    audios[i].mute = true;
                }
                else
                {
                    audios[i].mute = false;
                }
            }
        }

        // UIPlaySound components are enabled unless soundStatus is 0.
        UIPlaySound[] objects = (UIPlaySound[])FindObjectsOfType(typeof(UIPlaySound));
        for (int i = 0; i < objects.Length; i++)
        {
            if (AudioSettingsNGUI.soundStatus == 0)
            {
                objects[i].enabled = false;
            }
            else
            {
                objects[i].enabled = true;
            }
        }
    }

    /// <summary>
    ///     Starts Movement after loading the Eating screen
    /// </summary>
    void StartMovement()
    {
        // Move it
        iTween.Defaults.easeType = iTween.EaseType.easeOutExpo;
        iTween.MoveTo(currentScreenObject, new Vector3(-6, 0, 0), 1);

        StartCoroutine(Cleanup(currentScreenObject, 1.0f));
        // currentScreenObject is swapped before the second tween, so the slide-in moves the eating
        // screen.
        currentScreenObject = eatingScreen;
        iTween.MoveTo(currentScreenObject, new Vector3(0, 0, 0), 1);
    }

    /// <summary>
    ///     Cleanup the Scene for the upcoming prefab
    /// </summary>
    private IEnumerator Cleanup(GameObject oldScreenObject, float delay)
    {
        yield return new WaitForSeconds(delay);
        // Cleanup already waited 1 s and Destroy adds another 1 s, so the old screen lasts about 2
        // s.
        Destroy(oldScreenObject, delay);
        // Unloads assets no longer referenced, then forces a garbage collection two frames later.
        yield return Resources.UnloadUnusedAssets();
        yield return null;
        yield return null;
        System.GC.Collect();
        // Re-applies the layer rule to the eating screen's current direct children, including any
        // added since LoadEatingScreen.
        if(eatingScreen != null)
        {
            foreach (Transform child in eatingScreen.transform)
            {
                if (Game.gameType == GameType.SodaSlushieMaker && child.tag == "ToppingObject")
                {
                    child.gameObject.layer = 20;
                }
                else
                {
                    child.gameObject.layer = 12;
                }
            }
        }
    }
}
