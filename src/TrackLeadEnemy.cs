/*
 * Tracks the nearest enemy but aims ahead of it. It reads the target's CharacterController
 * velocity and refines the point where a projectile launched from launchPosition would meet the
 * target. It then turns toward that point at turnspeed, sending OnTarget within turnThreshold
 * degrees or OffTarget when nothing is in range. The enemy list is built in Start, while the
 * default heading is captured in Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class TrackLeadEnemy : MonoBehaviour
{
    public float sensorRange;
    public float turnspeed;
    public float projectileSpeed;
    public Vector3 launchPosition;
    public TrackLeadEnemy()
    {
        sensorRange = 30;
        turnspeed = 180f;
        projectileSpeed = 50f;
        launchPosition = Vector3.zero;
        maxiter = 6;
        aimThreshold = 0.1f;
        turnThreshold = 2f;
    }
    
    public void Awake()
    {
        defaultAngle = transform.eulerAngles.y;
    }
    
    public void Start()
    {
        var player1 = GameObject.Find("Player1");
        var player2 = GameObject.Find("Player2");
        enemies = new UnityScript.Lang.Array();
        // Team tags decide the enemies: Team1 ignores Player1, Team2 ignores Player2, and any
        // other tag targets both.
        if (!gameObject.CompareTag("Team1"))
        {
            enemies.Push(player1);
        }
        if (!gameObject.CompareTag("Team2"))
        {
            enemies.Push(player2);
        }
    }
    
    public void Track()
    {
        var target = getTarget();
        if (target == null)
        {
            rotateTo(defaultAngle);
            SendMessage("OffTarget", null, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            var targetPos = target.transform.position;
            var targetSpeed = ((CharacterController) target.GetComponent(typeof(CharacterController))).velocity;
            // launchPosition is in local space, so the launch point turns with the turret, and
            // AimFor measures travel time from here.
            missilePosition = transform.position + transform.TransformDirection(launchPosition);
            var actualAim = AimFor(targetPos, targetPos, targetSpeed, maxiter);
            var aimDir = actualAim - transform.position;
            var newAngle = Mathf.Atan2(aimDir.x, aimDir.z) * Mathf.Rad2Deg;
            var angularError = rotateTo(newAngle);
            if ((angularError < turnThreshold) && (angularError > -turnThreshold))
            {
                SendMessage("OnTarget", target, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    
    /// <summary>
    /// Each step divides the distance to the current guess by projectileSpeed to get a travel time,
    /// and the target's position after that time becomes the next guess. It stops once successive
    /// guesses differ by at most aimThreshold, or after maxiter further steps, so at most seven
    /// evaluations. Example: launch at the origin, target at (0, 0, 50) moving at (10, 0, 0), speed
    /// 50. The guesses are (10, 0, 50), then about (10.20, 0, 50), then (10.21, 0, 50), and that
    /// last change under 0.1 ends the search.
    /// </summary>
    public virtual Vector3 AimFor(Vector3 currentPrediction, Vector3 enemyPos, Vector3 enemySpeed, int iters)
    {
        var travelTime = (currentPrediction - missilePosition).magnitude / projectileSpeed;
        var newPrediction = enemyPos + travelTime * enemySpeed;
        if (((newPrediction - currentPrediction).magnitude > aimThreshold) && (iters != 0))
        {
            return AimFor(newPrediction, enemyPos, enemySpeed, iters - 1);
        }
        else
        {
            return newPrediction;
        }
    }
    
    public virtual float rotateTo(float targetAngle)
    {
        var currentAngle = transform.eulerAngles.y;
        var deltaAngle = Mathf.DeltaAngle(currentAngle, targetAngle);
        var deltaAngleClamp = Mathf.Clamp(deltaAngle, Time.deltaTime * -turnspeed, Time.deltaTime * turnspeed);
        transform.Rotate(0, deltaAngleClamp, 0);
        // Returns the signed error, current heading minus target, which Track compares against
        // plus or minus turnThreshold.
        return Mathf.DeltaAngle(targetAngle, transform.eulerAngles.y);
    }
    
    public GameObject getTarget()
    {
        GameObject target = null;
        var nearest = sensorRange;
        object enemy;
        var enumerator = enemies.GetEnumerator();
        while (enumerator.MoveNext())
        {
            enemy = enumerator.Current;
            if (target == null)
            {
                target = (GameObject) enemy;
                nearest = Vector3.Distance(transform.position, ((GameObject) enemy).transform.position);
            }
            else
            {
                var enemyDistance = Vector3.Distance(transform.position, ((GameObject) enemy).transform.position);
                if (enemyDistance < nearest)
                {
                    nearest = enemyDistance;
                    target = (GameObject) enemy;
                }
            }
        }
        // The first enemy seeds nearest regardless of range, and only the final nearest distance
        // is tested against sensorRange.
        return nearest < sensorRange ? target : null;
    }
    private Vector3 missilePosition;
    private UnityScript.Lang.Array enemies;
    private float defaultAngle;
    private int maxiter;
    private float aimThreshold;
    private float turnThreshold;
}
