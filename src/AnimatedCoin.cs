/*
 * Spawns a number of coin objects under a parent, one every _delayBetweenCoins seconds, and tweens
 * each from a start to an end position over the same duration. Animate stores the settings and
 * starts StartAnimation, which spawns the coins and starts one timer coroutine per coin. Each
 * timer raises coinAnimationCompleted with its coin once that duration has passed.
 * animationCompleted is raised right after the last coin is spawned, not when that coin lands.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Carries the coin whose flight has ended, so handlers can remove it.
/// </summary>
public class AnimatedCoinEventArgs : EventArgs
{
	public AnimatedCoinEventArgs(GameObject coinObject)
	{
		coin = coinObject;
	}

	public GameObject coin { get; private set; }
}

public class AnimatedCoin : MonoBehaviour
{
	[SerializeField]
	private GameObject _coinPrefab;
	
	[SerializeField]
	private float _duration;
	
	[SerializeField]
	private float _delayBetweenCoins;

	private int _numberOfCoins;

	private Vector3 _startPosition;
	private Vector3 _endPosition;
	private GameObject _parent;

	public event EventHandler<AnimatedCoinEventArgs> coinAnimationCompleted;
	public event EventHandler animationCompleted;


	public void Animate(Vector3 startPosition, Vector3 endPosition, int numberOfCoins, float duration, GameObject parent = null)
	{
		_numberOfCoins = numberOfCoins;
		_startPosition = startPosition;
		_endPosition = endPosition;
		// The duration argument overwrites the serialized value, for this run and for later ones.
		_duration = duration;

		if(parent != null)
		{
			_parent = parent;
		}
		else
		{
			_parent = this.gameObject;
		}
		
		StartCoroutine(StartAnimation());
	}

	private IEnumerator StartAnimation()
	{
		List<TweenPosition> coins = new List<TweenPosition>();
		// Example: 3 coins with a 0.2 s delay and a 1 s duration spawn at 0, 0.2 and 0.4 s and
		// land at 1, 1.2 and 1.4 s; animationCompleted fires at 0.4 s.
		for (int i = 0; i < _numberOfCoins; ++i)
		{
			GameObject coin = NGUITools.AddChild(_parent, _coinPrefab);

			// A child that fails to be created is skipped without a wait, which shortens the
			// sequence.
			if (coin != null)
			{
				TweenPosition tp = coin.GetComponent<TweenPosition>();
				tp.from = _startPosition;
				tp.to = _endPosition;
				tp.duration = _duration;
				coins.Add(tp);

				StartCoroutine(NotifyEventHandlerUponCoinAnimationComplete(tp.gameObject, _duration));
				
				// There is no wait after the last coin, so the finish event gets no trailing gap.
				if (i < _numberOfCoins - 1)
				{
					yield return new WaitForSeconds(_delayBetweenCoins);
				}
			}
		}

		if(animationCompleted != null)
		{
			animationCompleted(this, EventArgs.Empty);
		}
	}

	private IEnumerator NotifyEventHandlerUponCoinAnimationComplete(GameObject coin, float duration)
	{
		yield return new WaitForSeconds(duration);

		if(coinAnimationCompleted != null)
		{
			coinAnimationCompleted(this, new AnimatedCoinEventArgs(coin));
		}
	}
}
