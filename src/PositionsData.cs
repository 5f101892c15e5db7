using UnityEngine;

/// <summary>
/// The one on one court spots (Game.positionsData) and the spot the attacker walks in from.
/// </summary>
public class PositionsData : MonoBehaviour
{
    public PositionData[] positions;
    public Transform introAttack;
}
