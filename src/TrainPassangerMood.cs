using UnityEngine;

/// <summary>
/// The passengers' mood in a car; Train looks it up and nothing reads it yet.
/// </summary>
public class TrainPassangerMood : MonoBehaviour {
}
