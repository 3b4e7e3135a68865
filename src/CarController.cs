using System;
using UnityEngine;

/// <summary>
/// The player's car. The scene sets its stock limits; the HUD's nitro raises them and puts them back.
/// The driving itself is not part of this project.
/// </summary>
[Serializable]
public class CarController : MonoBehaviour
{
	public float maxSpeed;
	public float maxTorque;
}
