/*
 * Three serializable enums whose values Unity can store in serialized fields.
 */
using UnityEngine;
using System;

[Serializable]
public enum Md
{
	Button,
	Picture,
	Score,
	Link
}

[Serializable]
public enum Mde
{
	HideOnWeb,
	HideOnAllMobile
}

[Serializable]
public enum UpgradeSys
{
	Normal,
	Simple
}
