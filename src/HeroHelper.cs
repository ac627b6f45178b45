/*
 * Raises frstEvent whenever CallEvent is called.
 */
using UnityEngine;
using UnityEngine.Events;

public class HeroHelper : MonoBehaviour {

    public UnityEvent frstEvent;
	
    public void CallEvent ()
    {
        frstEvent.Invoke();
    }
}
