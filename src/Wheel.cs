/*
 * Drives a wheel's dirt particle emitter from its collisions and nudges the body along contact
 * normals while touching. Collision enter and stay both place and toggle the emitter through
 * updateDirt, while exit and disabling stop emission. The handlers rely on references cached in
 * Start.
 */
using UnityEngine;

public class Wheel : MonoBehaviour
{
    private const int traceCount = 100;

    public ParticleEmitter dirt;

    private Transform dirtTransform;
    private Transform _transform;
    private Rigidbody _rigidbody;

    protected void Start()
    {
        useGUILayout = false;
        _rigidbody = rigidbody;
        dirtTransform = dirt.transform;
        _transform = transform;
        dirt.emit = false;
    }

    protected void OnDisable()
    {
        if (dirt)
        {
            dirt.emit = false;
        }
    }

    protected void OnCollisionEnter(Collision coll)
    {
        updateDirt(coll);
    }

    protected void OnCollisionStay(Collision coll)
    {
        updateDirt(coll);
        // Splits a unit push evenly over the contacts; for example, 4 contacts give each a force
        // of 0.25.
        float weight = 1f/coll.contacts.Length;
        // Contacts whose normal is 120 degrees or more from the velocity add no force.
        foreach (ContactPoint contact in coll.contacts)
            if (Vector3.Angle(_rigidbody.velocity, contact.normal) < 120)
                _rigidbody.AddForce(contact.normal * weight);
    }

    protected void OnCollisionExit(Collision collision)
    {
        dirt.emit = false;
    }

    private void updateDirt(Collision coll)
    {
        float strength = coll.relativeVelocity.magnitude;
        // At relative speed 2 or less emission stops; above it, particle local velocity equals the
        // speed, so speed 5 gives (5,0,0).
        if (strength > 2)
        {
            ContactPoint contact = coll.contacts[0];
            dirtTransform.position = contact.point;
            // Points the emitter from the first contact toward the wheel's centre.
            dirtTransform.rotation = Quaternion.LookRotation(
                _transform.position - contact.point, Vector3.left);
            dirt.emit = true;
            dirt.localVelocity = new Vector3(strength, 0, 0);
        }
        else
        {
            dirt.emit = false;
        }
    }
}
