// Engine stand-in: a plain 2-D body; it holds its motion state and moves only when the host moves it.
namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public enum RigidbodyConstraints2D { None, FreezePositionX }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1f;
        public Vector2 centerOfMass;
        public RigidbodyConstraints2D constraints;

        float Step(ForceMode2D mode)
        {
            return mode == ForceMode2D.Impulse ? 1f / mass : Time.fixedDeltaTime / mass;
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += force * Step(mode);
        }

        public void AddTorque(float torque, ForceMode2D mode)
        {
            angularVelocity += torque * Step(mode);
        }
    }
}
