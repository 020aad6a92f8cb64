/*
 * Runs one lift cycle as a chain of coroutines, each setting an Animator bool, waiting, clearing
 * it and starting the next: doors open, doors close, lift up, doors open at the top, doors close,
 * lift down. Dooropen is the only public step and is started from outside; the final step disables
 * this component. Summing the waits, one full cycle takes 2.4 + 1.5 + 2.4 + 6 + 2.4 + 2.4 + 6 =
 * 23.1 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lift : MonoBehaviour
{
    public Animator lift;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    public IEnumerator Dooropen()
    {
        lift.SetBool("DoorOpen", true);
        yield return new WaitForSeconds(2.4f);
        // DoorOpen is left true here; Wait clears it after a further 1.5 s, so the doors stay open
        // 3.9 s in all.
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1.5f);
        lift.SetBool("DoorOpen", false);
        StartCoroutine(Doorclose());
    }

    IEnumerator Doorclose()
    {
        lift.SetBool("DoorClose", true);
        yield return new WaitForSeconds(2.4f);
        lift.SetBool("DoorClose", false);
        StartCoroutine(Liftup());
    }

    IEnumerator Liftup()
    {
        lift.SetBool("LiftUp", true);
        yield return new WaitForSeconds(6f);
        lift.SetBool("LiftUp", false);
        StartCoroutine(DooropenUp());
    }

    IEnumerator DooropenUp()
    {
        lift.SetBool("DoorOpenUp", true);
        yield return new WaitForSeconds(2.4f);
        lift.SetBool("DoorOpenUp", false);
        StartCoroutine(DoorcloseUp());
    }

    IEnumerator DoorcloseUp()
    {
        lift.SetBool("DoorCloseUp", true);
        yield return new WaitForSeconds(2.4f);
        lift.SetBool("DoorCloseUp", false);
        StartCoroutine(Liftdown());
    }

    IEnumerator Liftdown()
    {
        lift.SetBool("LiftDown", true);
        yield return new WaitForSeconds(6f);
        lift.SetBool("LiftDown", false);
        // Disabling the component ends the cycle; ThirdPerson.LiftPress enables it again before
        // starting Dooropen, so the cycle can be repeated.
        transform.GetComponent<Lift>().enabled = false;
    }
}
