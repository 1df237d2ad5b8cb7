/*
 * Two-state switch that colours its SpriteRenderer green when on and red when off, and invokes On
 * or Off when it changes, unless told not to. TurnOn and TurnOff preset isOn to the opposite state
 * and call Activate, so the flip always lands in the requested state and fires events even if it
 * was already there. Turning on with a positive timer starts a coroutine that turns it off after
 * timer seconds, replacing any pending one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Switch : MonoBehaviour
{
    public UnityEvent On;
    public UnityEvent Off;
    
    public float timer;
    
    public bool isOn; // Default value!
    
    private Coroutine timerCoroutine = null;

    void Start()
    {
        if (isOn)
        {
            GetComponent<SpriteRenderer>().color = Color.green;
        }
        else
        {
            GetComponent<SpriteRenderer>().color = Color.red;
        }
    }

    public void TurnOn(bool invokeEvents = true)
    {
        isOn = false;
        Activate(invokeEvents);
    }
    
    public void TurnOff(bool invokeEvents = true)
    {
        isOn = true;
        Activate(invokeEvents);
    }

    public void Activate(bool invokeEvents = true)
    {
        isOn = !isOn;

        if (invokeEvents)
        {
            if (isOn)
            {
                On.Invoke();
            }
            else
            {
                Off.Invoke();
            }
        }

        if (isOn)
        {
            GetComponent<SpriteRenderer>().color = Color.green;
        }
        else
        {
            GetComponent<SpriteRenderer>().color = Color.red;
        }

        if (isOn && timer > 0f)
        {
            if (timerCoroutine != null)
            {
                StopCoroutine(timerCoroutine);
            }
            timerCoroutine = StartCoroutine(TimerCoroutine());
        }
    }

    IEnumerator TimerCoroutine()
    {
        yield return new WaitForSeconds(timer);
        // Goes through TurnOff with events enabled, so Off listeners run when the timer expires.
        TurnOff();
    }
}
