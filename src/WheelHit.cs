/*
 * Plays a random hit clip at the first contact for impacts faster than 3, and resets the detector
 * on every collision entry.
 */
using UnityEngine;

public class WheelHit : MonoBehaviour
{
    public AudioClip[] hit;
    public RotationDetector detector;

    protected void Start()
    {
        useGUILayout = false;
    }

    protected void OnCollisionEnter(Collision coll)
    {
        if (coll.relativeVelocity.magnitude > 3)
            Effects.PlayClipAtPoint(hit[Random.Range(0, hit.Length)],
                coll.contacts[0].point);
        detector.Reset();
    }
}
