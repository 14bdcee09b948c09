/*
 * Tracks how long the pointer is held on this object, up to _duration seconds. It raises events
 * when a hold begins, on each frame it advances, on release and on completion. Progress carries
 * over between separate presses until Reset is called.
 */
using System;
using System.Collections;
using UnityEngine;

public class HoldAction : MonoBehaviour {
	
	[SerializeField]
	public float _duration;
	
	private bool _holdingDown = false;
	private float _currentTime = 0;

	public bool Completed {
		get {
			// Exact equality can hold because ProcessHold clamps _currentTime to _duration.
			return _currentTime == _duration;
		}
	}
	
	public float Completion {
		get {
			return _currentTime / _duration;
		}
	}
	
	public void Reset() {
		_currentTime = 0;
	}
		
	public event EventHandler HoldBegan;
	public event EventHandler HoldEnded;
	public event EventHandler HoldProcessing;
	public event EventHandler HoldFinished;
	
	private void OnMouseDown() {

		if (!Completed) {
			HoldBegan.Raise(this);
			StartCoroutine(this.ProcessHold());
		}
	}

	private void OnMouseUp() {

		if (_holdingDown) {
			HoldEnded.Raise(this);
			_holdingDown = false;
		}
	}
	
	private IEnumerator ProcessHold() {

		_holdingDown = true;

		// The loop stops on release or at full duration. HoldFinished fires only in the second
		// case.
		while (_holdingDown && _currentTime < _duration) {
			_currentTime =  Mathf.Clamp(_currentTime + Time.deltaTime, 0, _duration);
			HoldProcessing.Raise(this);
			yield return null;
		}

		if (_currentTime == _duration) {
			HoldFinished.Raise(this);
		}
	}
}
