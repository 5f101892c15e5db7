using UnityEngine;

/// <summary>
/// Achievement panel of the end-of-match screen (UIMissionComplete.achievement). The game code only
/// holds the reference; achievements completed during a match are announced by UIAlertAchievement.
/// </summary>
public class UIMCAchievment : MonoBehaviour
{
}
