using UnityEngine;
using System;

/// <summary>
/// Holds a callback field but has no behaviour yet.
/// </summary>
public class Buffer2 : MonoBehaviour {

    Func<GameObject, string> callback;

	// Update is called once per frame
	void Update () {
	
	}
}
