/*
 * Shows a one-time prize popup after a snowball round. It collects the indices whose flag in
 * Game.snowBallFightPrizesUnlockedStatus is still 0 and picks one at random, or any index once
 * every prize is unlocked. It then sets the sprite and name and marks that index unlocked. Closing
 * only hides the popup and leaves the scene running.
 */
using UnityEngine;
using System.Collections;

public class SnowFightPrizesScript : MonoBehaviour
{
    public static SnowFightPrizesScript instance;

    public string[] prizeNames;
    ArrayList lockedPrizes;

    public UISprite prizeImage;
    public UILabel prizeName;
    public bool isPrizePopActive;

    void Start()
    {
        instance = this;

        prizeNames = new string[] { "Ball-in-cup", "Baseball N Bat", "Candy Bubble", "Mr Squirrel", "Giant Fists", "Juggling Balls", "Paddle Ball", "Pogo Stick", "Scooter", "Snow Fox", "Snow Shovel", "Snowball Trophy" };
        isPrizePopActive = false;
        gameObject.SetActive(false);
    }

    internal void ShowPrizePopup()
    {
        // Stops a second call from picking and unlocking another prize while the popup is still
        // open.
        if (isPrizePopActive)
            return;

        isPrizePopActive = true;

        RefreshUnlockesPrizesList();

        int index = GetPrizeIndex();
        // Sprite names are one-based, so index 0 shows sprite "P1".
        prizeImage.spriteName = "P" + (index + 1);
        prizeName.text = prizeNames[index];
        AudioManager.Play("celebration");
        gameObject.SetActive(true);
        Game.snowBallFightPrizesUnlockedStatus[index] = 1;
        Game.SaveGameSettings();
    }

    public void HidePrizePopup()
    {
        isPrizePopActive = false;
        gameObject.SetActive(false);
    }

    int GetPrizeIndex()
    {
        if (lockedPrizes.Count > 0)
        {
            return (int)lockedPrizes[Random.Range(0, lockedPrizes.Count)];
        }
        else
        {
            // Once nothing is locked, a random already-owned prize is shown again.
            return Random.Range(0, Game.snowBallFightPrizesUnlockedStatus.Length);
        }
    }

    void RefreshUnlockesPrizesList()
    {
        // Rebuilt on every popup so prizes unlocked since the last one are left out.
        lockedPrizes = new ArrayList();

        for (int i = 0; i < Game.snowBallFightPrizesUnlockedStatus.Length; i++)
        {
            if (Game.snowBallFightPrizesUnlockedStatus[i] == 0)
            {
                lockedPrizes.Add(i);
            }
        }
    }

}
