// Stand-in for the Unity engine's Rigidbody: no gravity and no colliders (contacts come from the host).
// Forces and torques are taken in the body's own frame and integrated once a frame over
// Time.deltaTime, with the mass standing for the inertia too.
using N = System.Numerics;

namespace UnityEngine
{
    public enum RigidbodyConstraints
    {
        None = 0
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity, angularVelocity;
        public RigidbodyConstraints constraints;
        Vector3 force, torque;

        public void AddRelativeForce(Vector3 relativeForce) => force += transform.rotation * relativeForce;

        public void AddRelativeTorque(float x, float y, float z) => torque += transform.rotation * new Vector3(x, y, z);

        internal void Step(float dt)
        {
            velocity += force / mass * dt;
            angularVelocity += torque / mass * dt;
            force = torque = Vector3.zero;
            transform.position += velocity * dt;
            N.Vector3 spin = angularVelocity.Numerics;
            if (spin.Length() > 0)
                transform.rotation.value = N.Quaternion.Normalize(
                    N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(spin), spin.Length() * dt) * transform.rotation.value);
        }
    }
}
