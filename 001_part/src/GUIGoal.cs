/*
 * Destroys its own object three seconds after Start, counted in scaled time.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class GUIGoal : MonoBehaviour
{

    // Use this for initialization
    public IEnumerator Start()
    {
        yield return new WaitForSeconds(3.0f);

        Destroy(this.gameObject);
    }
};
