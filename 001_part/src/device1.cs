/*
 * Defines two serializable enums whose members have explicit integer values, 0–3 and 0–2.
 */
using UnityEngine;
using System;



//------ GUIComponent

[System.Serializable]
public enum GUIComponent
{
	Health = 0,
	Bullet = 1,
	Clip = 2,
	Init = 3
}

//------ RotateC

[System.Serializable]
public enum RotateC
{
	Classic = 0,
	Accelerometer = 1,
	gyroscope = 2
}
