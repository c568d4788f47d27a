/*
 * Cycles which car body is visible: releasing space makes Update call changeCarBody, which hides
 * every body's renderer, advances the shared index and shows only that one.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class CarBodySwitcher : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform[] carBodies = new UnityEngine.Transform[0];
    private int currentBody;

    public virtual void Update()
    {
        if (!UnityEngine.Input.GetKeyUp("space")) return;
        changeCarBody();
    }

    public virtual void changeCarBody()
    {
        for (int i = 0; i < carBodies.Length; i++)
        {
            carBodies[i].GetComponent<UnityEngine.Renderer>().enabled = false;
        }
        currentBody++;
        // The index wraps, so with three bodies repeated presses show indices 1, 2, 0, 1.
        if (currentBody == carBodies.Length)
        {
            currentBody = 0;
        }
        carBodies[currentBody].GetComponent<UnityEngine.Renderer>().enabled = true;
    }
}
