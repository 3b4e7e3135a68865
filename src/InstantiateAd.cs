using System;
using UnityEngine;

/// <summary>
/// The game's ad holder. Setting AdFlag asks for an ad; the ad service itself is not part of this
/// project.
/// </summary>
[Serializable]
public class InstantiateAd : MonoBehaviour
{
	public static bool AdFlag;
}
