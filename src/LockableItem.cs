/*
 * Hides the lock image after a purchase completes and Game.isPurchased() returns true, listening
 * for purchase events only while this component is enabled.
 */
using Unibill;
using UnityEngine;

public class LockableItem : MonoBehaviour
{
    public GameObject lockImage;

    void OnEnable()
    {
        Unibiller.onPurchaseCompleteEvent += HandlePurchaseCompleteEvent;
    }

    void OnDisable()
    {
        // Unsubscribing stops the static event from calling this handler after the component is
        // disabled.
        Unibiller.onPurchaseCompleteEvent -= HandlePurchaseCompleteEvent;
    }

    private void HandlePurchaseCompleteEvent(PurchaseEvent obj)
    {
        if(obj.PurchasedItem != null && Game.isPurchased())
        {
            lockImage.SetActive(false);
        }
    }
}
