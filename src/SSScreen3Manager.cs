/*
 * Runs the freezing step, which can finish in two ways. Dropping the bottle inside the rectangle
 * between topLeft and bottomRight pins it at finalPos and schedules FreezingDone after
 * freezingDuration. Alternatively, once the tool is chosen, dragging the freeze gun inside that
 * rectangle for half of freezingDuration calls FreezingDone. FreezingDone shakes and lifts the
 * bottle, then schedules OnScreenDone, which reports completion once. FixedUpdate plays or stops
 * the freeze sound according to isFreezing.
 */
using UnityEngine;

public class SSScreen3Manager : MonoBehaviour
{
    public float freezingDuration;
    public Transform topLeft;
    public Transform bottomRight;
    public Transform finalPos;
    public GameObject freezeGun;
    public GameObject freezer;
    public GameObject sodaBottle;
    public ParticleSystem freezeparticles;
    public ParticleSystem freezeSubParticles;
    public ParticleSystem vapourParticles;
    private bool isFinished;
    private float currentTime;
    private MakeObjectDraggable freezegunDragScript;
    public AudioSource freezeSFX;
    private bool isFreezing;

    void Start()
    {
        freezegunDragScript = freezeGun.GetComponent<MakeObjectDraggable>();
        freezeGun.SetActive(false);
        sodaBottle.GetComponent<Renderer>().material.mainTexture = SodaBottleSelectionScreenScript.instance.bottleTexture[SodaBottleSelectionScreenScript.instance.currentItemIndex];
    }

    public void OnMouseUp()
    {
        // Tests the bottle's position at release. Removing MakeObjectDraggable keeps the bottle
        // from being dragged away from finalPos.
        if (IsInsideDroppableArea(sodaBottle))
        {
            print("inside");
            isFreezing = true;
            Destroy(sodaBottle.GetComponent<MakeObjectDraggable>());
            sodaBottle.transform.position = finalPos.position;
            vapourParticles.enableEmission = true;
            Invoke( "FreezingDone", freezingDuration );
        }

    }
    public void FreezingDone()
    {
        isFreezing = false;
        // This changes the shared iTween default, so later tweens that rely on defaults also ease
        // linearly.
        iTween.Defaults.easeType = iTween.EaseType.linear;
        iTween.ShakeRotation(sodaBottle, new Vector3(0f, 0f, 5f), 1.5f);
        // The 1.6 s delay lets the 1.5 s shake finish before the bottle rises to y 2.5.
        iTween.MoveTo(sodaBottle, iTween.Hash("delay", 1.6f, "y", 2.5f, "time", .5f));
        Invoke("OnScreenDone", 3.5f);
    }

    /// <summary>
    /// True only when the object is strictly right of topLeft, left of bottomRight, below topLeft
    /// and above bottomRight. z is ignored, and a point on an edge counts as outside.
    /// </summary>
    private bool IsInsideDroppableArea(GameObject go)
    {
        if (go.transform.position.x > topLeft.position.x)
        {
            if (go.transform.position.x < bottomRight.position.x)
            {
                if (go.transform.position.y < topLeft.position.y)
                {
                    if (go.transform.position.y > bottomRight.position.y)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    void FixedUpdate()
    {
        if (isFinished)
        {
            return;
        }
        if (freezeGun.activeSelf)
        {
            if (IsInsideDroppableArea(freezeGun) && freezegunDragScript.isMoving)
            {
                // Time builds only while the gun is inside the area and being dragged, and it is
                // never reset. With freezingDuration 4, two seconds of such dragging are needed.
                currentTime += Time.deltaTime;
                // Once FreezingDone has scheduled OnScreenDone, IsInvoking keeps FreezingDone from
                // being called again on each later step.
                if (currentTime >= freezingDuration / 2 && !IsInvoking("OnScreenDone"))
                {
                    FreezingDone();
                }
            }
        }

        if(isFreezing)
        {
            if(freezeSFX)
            {
                if(!freezeSFX.isPlaying)
                {
                    freezeSFX.Play();
                }
            }
        }
        else
        {
            if(freezeSFX)
            {
                if(freezeSFX.isPlaying)
                {
                    freezeSFX.Stop();
                }
            }
        }
    }

    public void OnToolClicked()
    {
        freezeGun.SetActive(true);
        freezeparticles.enableEmission = false;
        freezeSubParticles.enableEmission = false;
        vapourParticles.enableEmission = false;
        freezer.SetActive(false);
        // Clearing isFreezing here makes FixedUpdate stop the freeze sound.
        iTween.MoveTo(sodaBottle, new Vector2(0, 2), 1f);
        ToolsManager.instance.HideTool();
        isFreezing = false;
    }

    void OnToolMouseDown()
    {
        AudioManager.Loop("freezer");
        freezeparticles.enableEmission = true;
        freezeSubParticles.enableEmission = true;
    }

    void OnToolMouseUp()
    {
        AudioManager.StopLoop("freezer");
        freezeparticles.enableEmission = false;
        freezeSubParticles.enableEmission = false;
    }

    internal void OnScreenDone()
    {
        if (isFinished)
        {
            return;
        }
        ToolsManager.instance.HideTool();
        vapourParticles.enableEmission = false;
        isFinished = true;
        GamePlayCommonGUI.instance.OnScreenDone(false);
    }
}
