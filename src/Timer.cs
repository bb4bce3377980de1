/*
 * Calls timerHendler up to count times, timeMS milliseconds apart, by chaining coroutines.
 * newTimer must run before start.
 */
using System;
using UnityEngine;
using System.Collections;

public class Timer : MonoBehaviour
{
    public delegate void Func(Timer target);
    public Func timerHendler;
    int counter = 0;
    bool _pause;
    int count;
    int timeMS;
    int pending;

    public void newTimer(int _count, int _timeMS)
    {
        counter = 0;
        count = _count;
        timeMS = _timeMS;
    }

    public void start()
    {
        if (counter < count)
            StartCoroutine(Tick(count, timeMS));
    }

    public void stop()
    {
        // If a tick is pending, counter becomes 1 and that tick skips the handler and decrements
        // counter back to 0.
        counter = pending > 0 ? 1 : 0;
        _pause = pending > 0;
    }

    IEnumerator Tick(int count, int timeMS)
    {
        counter++;
        pending++;
        // For example, 1500 ms waits 1.5 seconds.
        yield return new WaitForSeconds(timeMS / 1000f);
        pending--;
        if (!_pause)
        {
            timerHendler(this);

            if (counter < count)
                StartCoroutine(Tick(count, timeMS));
        }
        else
        {
            counter--;
            _pause = false;
        }
    }

    public void pause()
    {
        // Only a pending tick can be paused; that tick skips the handler and undoes its own count,
        // so calling start later resumes from the same count.
        _pause = pending > 0;
    }
}
