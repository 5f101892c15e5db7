using UnityEngine;

/// <summary>
/// A spot of the one on one court. The spots form the drive graph: each knows its neighbours to
/// the left and right, and how far it is from the basket (1 next to it, 7 on the outside).
/// </summary>
public class PositionData : MonoBehaviour
{
    public int distanceToBasket;
    public PositionData nextLeft;
    public PositionData nextRight;
    /// <summary>
    /// Attackers start their possession on these spots, in array order.
    /// </summary>
    public bool initialAttacker;
}
