using UnityEngine;

/// <summary>
/// Base of the player states. Holds the owning controller and the geometry checks the attack and
/// defence states share.
/// </summary>
public class BasePlayerState
{
    public PlayerStateController playerController;

    public BasePlayerState(PlayerStateController p)
    {
        playerController = p;
    }

    public virtual void OnEnterState() { }

    public virtual void OnExitState() { }

    public virtual void OnUpdate() { }

    /// <summary>
    /// Update for the states that report when they are done; the controller calls this one for
    /// the shot and the celebration and acts on finished.
    /// </summary>
    public virtual void OnUpdate(ref bool finished) { }

    public virtual void Oncollision(Collision c) { }

    /// <summary>
    /// Horizontal distance from this player to the basket.
    /// </summary>
    public float GetDistanceToBasket()
    {
        Vector3 d = Game.Instance.canasta.position - playerController.transform.position;
        d.y = 0;
        return d.magnitude;
    }

    /// <summary>
    /// Horizontal distance from this player, as attacker, to the player defending him; 1000 when
    /// nobody defends him.
    /// </summary>
    public float GetDistanceFromDefender()
    {
        PlayerStateController defender = Game.Instance.GetDefenderFromAttacker(playerController);
        if (defender == null)
        {
            return 1000f;
        }
        Vector3 d = defender.transform.position - playerController.transform.position;
        d.y = 0;
        return d.magnitude;
    }

    /// <summary>
    /// True when this player's defender stands between him and the basket: nearer the basket and
    /// within 40 degrees of the line from this player to the basket.
    /// </summary>
    public bool IsDefenderInFront()
    {
        PlayerStateController defender = Game.Instance.GetDefenderFromAttacker(playerController);
        if (defender == null)
        {
            return false;
        }
        Vector3 toBasket = Game.Instance.canasta.position - playerController.transform.position;
        toBasket.y = 0;
        Vector3 toDefender = defender.transform.position - playerController.transform.position;
        toDefender.y = 0;
        return toDefender.magnitude < toBasket.magnitude && Vector3.Angle(toBasket, toDefender) < 40f;
    }

    /// <summary>
    /// For a defender: true when the attacker he guards is between minDistance and maxDistance
    /// away, on the side given by side (1 in front of the defender, -1 behind him).
    /// </summary>
    public bool IsAttackInFront(float minDistance, float maxDistance, int side)
    {
        PlayerStateController attacker = playerController.playerDefending;
        if (attacker == null)
        {
            return false;
        }
        Vector3 d = attacker.transform.position - playerController.transform.position;
        d.y = 0;
        float distance = d.magnitude;
        if (distance < minDistance || distance > maxDistance)
        {
            return false;
        }
        Vector3 forward = playerController.transform.forward;
        forward.y = 0;
        return Vector3.Dot(forward, d) * side > 0;
    }

    /// <summary>
    /// For a defender: true when the attacker he guards is heading at him, within 60 degrees.
    /// </summary>
    public bool IsAttackerGoingTowardsDefenfer()
    {
        PlayerStateController attacker = playerController.playerDefending;
        if (attacker == null)
        {
            return false;
        }
        Vector3 toDefender = playerController.transform.position - attacker.transform.position;
        toDefender.y = 0;
        Vector3 heading = attacker.transform.forward;
        heading.y = 0;
        return Vector3.Angle(heading, toDefender) < 60f;
    }
}
