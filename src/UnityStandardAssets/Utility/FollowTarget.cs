using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class FollowTarget : MonoBehaviour
    {
        // The target object to follow
        public Transform target;

        // The offset relative to the target
        public Vector3 offset = new Vector3(0f, 7.5f, 0f);

        /// <summary>
        /// Runs in LateUpdate so the position is set after the target has moved this frame.
        /// </summary>
        private void LateUpdate()
        {
            PosSet();
        }
        public void PosSet()
        {
            // Move to the target's position + offset
            transform.position = target.position + offset;
        }
    }
}
