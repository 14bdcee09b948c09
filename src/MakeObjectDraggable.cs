/*
 * Lets an object be dragged by mouse or touch within a clamped X/Y box, and reports whether it is
 * actively moving. OnMouseDown records the grab offset, enlarges the collider and optionally
 * rotates the object. OnMouseDrag follows the pointer. OnMouseUp restores depth and fires the
 * release callback, and 0.1 s later OnMouseIsUp restores rotation, position and collider. A
 * repeating 0.1 s check sets isMoving, which other scripts read.
 */
using UnityEngine;
using System;


public class MakeObjectDraggable : MonoBehaviour
{

	public bool isMoving;
	public bool isTouched;
	public bool moveToInitialPos;
	public bool shouldLerp = true;
	public float clickOffset;
	public bool shouldShowSourceToHide = true;
	public float minX = -1;
	public float maxX = 1;
	public float minY = -1;
	public float maxY = 1;
	/// <summary>
	/// The minimum X/Y distance between two checks that counts as movement.
	/// </summary>
	public float dragThreshold = 0.1f;
	public bool shouldRotate = true;
	public string methodToInvokeWhenMouseUp;
	public GameObject sourceToHide;
	public Vector3 touchRotation;
	public Vector3 initialPos;
    public MonoBehaviour scriptToCallWhenMouseUp;

	private bool isFirstTouch = true;
	private Vector2 previousPos;
	private Vector2 offset;
	private Vector3 pointerPosition;
	private Vector3 newPos;
	private Vector3 initialRotation;
	private Vector3 moveOnClick = Vector3.zero;
	private Vector3 originalColliderSize;
	private Vector3 originalColliderCenter;
	private BoxCollider myBoxCollider;
	private Transform myTransform;

    public event EventHandler ObjectMoved;

    public event EventHandler ObjectReleased;

	void Start ()
	{
		myTransform = transform;
		myBoxCollider = GetComponent<BoxCollider> ();
		if (myBoxCollider != null)
		{
			originalColliderSize = myBoxCollider.size;
			originalColliderCenter = myBoxCollider.center;
		}

		moveOnClick = new Vector3 (0, 0, clickOffset);

		initialRotation = transform.localEulerAngles;
		initialPos = transform.position;
		previousPos = initialPos;
        InvokeRepeating("CheckForMovement", 0.1f, 0.1f);
	}

    void CheckForMovement()
    {
        if (!isTouched)
        {
            isMoving = false;
            return;
        }

        // Vector2.Distance uses only the x and y of the position, so depth changes never count as
        // movement.
        float distance = Vector2.Distance(previousPos, transform.position);

        if (distance > dragThreshold)
        {
            previousPos = transform.position;
            isMoving = true;
            CancelInvoke("FalsenIsMoving");
            // isMoving stays true for 0.3 s after the last detected move; each new move restarts
            // that timer, so it turns false about 0.3 s after the object stops.
            Invoke("FalsenIsMoving", 0.3f);
            this.ObjectMoved.Raise(this);
        }
    }

    void FalsenIsMoving()
    {
        isMoving = false;
    }

    void OnMouseDown()
	{
		// Grabbing is ignored while the topping selection screen is shown.
		if (SelectionScreenScript.instance.currentScreentype == SelectionScreenScript.CurrentScreenType.Topping && SelectionScreenScript.instance.isShown)
			return;

        // The home position is taken at the first grab, replacing the value from Start.
        if (isFirstTouch)
        {
            initialPos = transform.position;
            previousPos = initialPos;
        }

        iTween.Stop (gameObject);
		CancelInvoke ("OnMouseIsUp");
		isFirstTouch = false;
		isTouched = true;
		if (myBoxCollider)
		{
			// While held, the collider is 4 units on each side and centered at clickOffset;
			// release shrinks it back in two steps.
			myBoxCollider.size = new Vector3 (4, 4, 4);
			myBoxCollider.center = new Vector3 (0, 0, clickOffset);
		}
		Vector3 screenPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		// offset is a Vector2, so only the x and y of this grab difference are kept.
		offset = transform.position - screenPoint + moveOnClick;

		if(shouldRotate)
        {
			iTween.RotateTo (gameObject, touchRotation, 0.5f);
		}
		// Moves the object 0.1 units along negative local z while held; OnMouseUp puts z back to
		// initialPos.z.
		myTransform.localPosition -= new Vector3(0, 0, 0.1f);

		if(sourceToHide)
        {
			sourceToHide.SetActive (false);
		}
	}

	void OnMouseDrag ()
	{
		if (!isTouched)
			return;
		pointerPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition) + (Vector3)offset;
		newPos = new Vector3(pointerPosition.x, pointerPosition.y, myTransform.position.z);
		// Eases toward the pointer rather than snapping; at 60 fps it covers about a third of the
		// gap per frame, and the result is then clamped to the box.
		myTransform.position = Vector3.Lerp (myTransform.position, newPos, 20 * Time.deltaTime);
		myTransform.position = new Vector3 (Mathf.Clamp (myTransform.position.x, minX, maxX), Mathf.Clamp (myTransform.position.y, minY, maxY), myTransform.position.z);
	}

	public void OnMouseUp ()
	{
		transform.position = new Vector3 (transform.position.x, transform.position.y, initialPos.z);
		if (isTouched)
        {
			if (myBoxCollider)
			{
			// For the 0.1 s before OnMouseIsUp, the collider is four times its original size.
			myBoxCollider.size = new Vector3 (originalColliderSize.x * 4, originalColliderSize.y * 4, originalColliderSize.z * 4);
				myBoxCollider.center = new Vector3 (originalColliderCenter.x, originalColliderCenter.y, originalColliderCenter.z + clickOffset);
			}

            if (scriptToCallWhenMouseUp != null)
            {
                scriptToCallWhenMouseUp.Invoke(methodToInvokeWhenMouseUp, 0);
                // ObjectReleased is raised only when scriptToCallWhenMouseUp is assigned.
                this.ObjectReleased.Raise(this);
            }

			Invoke ("OnMouseIsUp", 0.1f);
		}
	}

	void OnMouseIsUp ()
	{
		if (sourceToHide && shouldShowSourceToHide)
		{
			sourceToHide.SetActive (true);
		}
		if (shouldRotate)
        {
			iTween.RotateTo (gameObject, initialRotation, 0.5f);
		}
		if (moveToInitialPos) 
        {
			transform.position = initialPos;
		}
		if (myBoxCollider)
		{
			myBoxCollider.size = originalColliderSize;
			myBoxCollider.center = originalColliderCenter;
		}
		isTouched = false;
	}

}
