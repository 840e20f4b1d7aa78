/*
 * On Awake switches off this object and all of its children.
 */
using UnityEngine;
using System;


[Serializable]
public class closeOnce : MonoBehaviour {
	
 public virtual void Awake ()
	{
		gameObject.SetActiveRecursively(false);
	}

	 public virtual void Main ()
	{
	}
}
