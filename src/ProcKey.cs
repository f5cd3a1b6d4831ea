/*
 * Writes the inspector value procKey to the ProcKey preference once, at start.
 */
using UnityEngine;

public class ProcKey : MonoBehaviour {

	public int procKey;

	void Start () {
		SetProcKey ();
	}
	

	void Update () {
	
	}

	void SetProcKey(){
		PlayerPrefs.SetInt ("ProcKey", procKey);
	}

}
