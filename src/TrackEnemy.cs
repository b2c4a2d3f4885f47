/*
 * Rotates this object about the y axis toward the nearest opposing player within sensorRange, or
 * back to its starting heading when none is in range. It sends OnTarget once aimed within 2
 * degrees, or OffTarget when idle. Track is driven from outside, for example by MissileTurret's
 * per-frame message.
 */
using System;
using UnityEngine;

[Serializable]
public class TrackEnemy : MonoBehaviour
{
    public float sensorRange;
    public float turnspeed;
    public TrackEnemy()
    {
        sensorRange = 30;
        turnspeed = 180f;
    }
    
    public void Awake()
    {
        var player1 = GameObject.Find("Player1");
        var player2 = GameObject.Find("Player2");
        enemies = new UnityScript.Lang.Array();
        // A Team1 object only considers Player2 and a Team2 object only Player1; an untagged
        // object considers both.
        if (!gameObject.CompareTag("Team1"))
        {
            enemies.Push(player1);
        }
        if (!gameObject.CompareTag("Team2"))
        {
            enemies.Push(player2);
        }
        defaultAngle = transform.eulerAngles.y;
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
            targetPos -= transform.position;
            var newAngle = Mathf.Atan2(targetPos.x, targetPos.z) * Mathf.Rad2Deg;
            var angularError = rotateTo(newAngle);
            if ((angularError < 2) && (angularError > -2))
            {
                SendMessage("OnTarget", target, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    
    public virtual float rotateTo(float targetAngle)
    {
        var currentAngle = transform.eulerAngles.y;
        var deltaAngle = Mathf.DeltaAngle(currentAngle, targetAngle);
        // The turn per call is capped at turnspeed times the frame time, so 180 degrees per second
        // over 0.02 seconds allows at most 3.6 degrees. The result is current heading minus
        // target, so turning from 0 toward 10 returns -6.4.
        var deltaAngleClamp = Mathf.Clamp(deltaAngle, Time.deltaTime * -turnspeed, Time.deltaTime * turnspeed);
        transform.Rotate(0, deltaAngleClamp, 0);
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
            // The first enemy is taken whatever its distance, and range is checked only on the
            // final result. With enemies at 40 and 25 and a range of 30, the second wins at 25 and
            // is returned.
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
        return nearest < sensorRange ? target : null;
    }
    private UnityScript.Lang.Array enemies;
    private float defaultAngle;
}
