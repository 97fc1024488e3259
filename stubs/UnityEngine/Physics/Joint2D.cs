// Engine stand-in: 2-D joints as plain settings; the host decides when one breaks.
namespace UnityEngine
{
    public struct JointMotor2D
    {
        public float motorSpeed;
        public float maxMotorTorque;
    }

    public struct JointSuspension2D
    {
        public float frequency;
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public float breakForce = float.PositiveInfinity;
        public float breakTorque = float.PositiveInfinity;
    }

    public class HingeJoint2D : Joint2D { }

    public class WheelJoint2D : Joint2D
    {
        public Vector2 anchor;
        public bool useMotor;
        public JointMotor2D motor;
        public JointSuspension2D suspension;
    }
}
