using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Serializable so listeners can be wired in the Unity inspector.
/// </summary>
[System.Serializable]
public class ColorChangedEvent : UnityEvent<Color>
{ }

/// <summary>
/// HSV Changed UnityEvent - R = Hue; G = Saturation; B = Brightness
/// </summary>
public class HSVChangedEvent : UnityEvent<float, float, float>
{ }
