/*
 * Runs a wrapped IEnumerator one step per resume inside a Unity coroutine, and yields each value
 * onward so Unity still honours the waits it asks for. Run records failure or cancellation in
 * RunException instead of throwing, and clears IsRunning when it ends. The generic subclass stops
 * the run at the first yielded value of type T and exposes it as Result. WaitForCompletion only
 * returns the Coroutine handle, so that property must be set from the coroutine started on Run.
 */
using System.Collections;
using System;
using UnityEngine;

public class SGFCoroutine
{
    private IEnumerator _routine;

    internal SGFCoroutine(IEnumerator routine)
    {
        this._routine = routine;
    }

    internal Coroutine Coroutine { get; set; }
    public bool IsRunning { get; protected set; }
    public bool Cancelled { get; protected set; }
    public Exception RunException { get; protected set; }

    internal IEnumerator Run()
    {
        this.IsRunning = true;
        while (this.IsRunning)
        {
            // Cancel only sets a flag, so cancellation takes effect on the next resume, never
            // partway through a step.
            if (this.Cancelled)
            {
                this.RunException = new SGFCoroutineCancelledException();
                this.IsRunning = false;
            }
            else
            {
                try
                {
                    // Advance the routine.
                    if (!this._routine.MoveNext())
                    {
                        this.IsRunning = false;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError("SGFCoroutine execution failed. Exception: " + e);
                    this.RunException = e;
                    this.IsRunning = false;
                }

                if (!this.IsRunning)
                {
                    yield break;
                }

                // A true return ends Run at once, and that value is not yielded on to Unity.
                if (this.ProcessRoutineValue(this._routine.Current))
                {
                    this.IsRunning = false;
                    yield break;
                }

                yield return this._routine.Current;
            }
        }
    }

    protected virtual bool ProcessRoutineValue(object value)
    {
        return false;
    }

    public Coroutine WaitForCompletion()
    {
        return this.Coroutine;
    }

    public void Cancel()
    {
        this.Cancelled = true;
    }
}

public sealed class SGFCoroutine<T> : SGFCoroutine
{
    private T _result;

    public SGFCoroutine(IEnumerator routine)
        : base(routine)
    {
    }

    public T Result
    {
        get
        {
            // Cancellation and step failures both surface here, so reading Result after such a run
            // throws instead of returning a default.
            if (this.RunException != null)
            {
                throw this.RunException;
            }

            return this._result;
        }
    }

    protected override bool ProcessRoutineValue(object value)
    {
        bool processed = false;
        if (value != null && value is T)
        {
            this._result = (T)value;
            processed = true;
        }

        return processed;
    }
}

public class SGFCoroutineCancelledException : Exception
{
    public SGFCoroutineCancelledException()
        : base("SGFCoroutine cancelled.")
    {
    }
}
