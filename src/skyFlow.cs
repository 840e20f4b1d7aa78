/*
 * Declares a component whose only method, Main, is empty.
 */
using System;
using UnityEngine;

[Serializable]
public class skyFlow : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
