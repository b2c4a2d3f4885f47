/*
 * Short-lived beam that draws a line from its spawn point along a fixed direction. Each frame
 * until it destroys itself 0.4 seconds later, it sends Stun and Drop to whatever the ray hits.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
[Serializable]
public class Laser : MonoBehaviour
{
    public void Awake()
    {
        // The direction is computed once in local space, about 20 units ahead and 1 down, so later
        // rotation does not move the beam.
        dir = transform.TransformDirection(Vector3.forward * 20 + Vector3.down);
        lineRenderer = (LineRenderer) GetComponent(typeof(LineRenderer));
        lineRenderer.SetPosition(0, transform.position);
        lineRenderer.SetPosition(1, transform.position + dir);
        StartCoroutine_Auto(TimeoutDeath());
    }
    
    public System.Collections.IEnumerator TimeoutDeath()
    {
        yield return new WaitForSeconds(0.4f);
        Destroy(gameObject);
    }
    
    public void Update()
    {
        var hitInfo = default(RaycastHit);
        if (Physics.Raycast(transform.position, dir, out hitInfo, 50))
        {
            var other = hitInfo.collider.gameObject;
            // Because dir is about 20 units long, the drawn line ends roughly 2 units past the hit
            // point.
            lineRenderer.SetPosition(1, hitInfo.point + dir * 0.1f);
            other.SendMessageUpwards("Stun", null, SendMessageOptions.DontRequireReceiver);
            other.SendMessageUpwards("Drop", null, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            lineRenderer.SetPosition(1, transform.position + dir);
        }
    }
    private LineRenderer lineRenderer;
    private Vector3 dir;
}
