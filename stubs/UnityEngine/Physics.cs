// Unity エンジンの代役 (stand-in for the Unity engine): Rigidbody, ForceMode, Collider
namespace UnityEngine
{
    /// <summary>
    /// 力の加え方
    /// </summary>
    public enum ForceMode
    {
        Impulse = 1,
    }

    /// <summary>
    /// 物理で動く体 (質量 1、ぶつかりはない)。キネマティックでなければ重力で落ち、速度で transform を動かす。
    /// </summary>
    public partial class Rigidbody : Component
    {
        /// <summary> 重力の加速度 </summary>
        const float Gravity = -9.81f;

        /// <summary> 角速度の上限 (ラジアン毎秒) </summary>
        const float MaxAngularVelocity = 7f;

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }

        /// <summary> 力積を加える (質量 1 なので速度がそのまま変わる) </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force;
        }

        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            Vector3 w = angularVelocity + torque;
            angularVelocity = w.magnitude > MaxAngularVelocity ? w.normalized * MaxAngularVelocity : w;
        }

        /// <summary>
        /// アクティブな Rigidbody の物理を 1 フレーム分進める。エンジンが毎フレーム Update の前に呼ぶ。
        /// </summary>
        internal static void Simulate(float deltaTime)
        {
            foreach (Rigidbody body in FindObjectsOfType<Rigidbody>())
            {
                if (body.isKinematic)
                {
                    continue;
                }
                body.velocity += new Vector3(0f, Gravity * deltaTime, 0f);
                Transform t = body.transform;
                t.position += body.velocity * deltaTime;
                t.eulerAngles += body.angularVelocity * (57.29578f * deltaTime);
            }
        }
    }

    /// <summary>
    /// 当たり判定の形
    /// </summary>
    public partial class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
}
