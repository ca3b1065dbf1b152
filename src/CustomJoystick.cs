/*
 * Empty MonoBehaviour with nothing but an empty Main method.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CustomJoystick : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
