/*
 * Camera rig that, each frame, eases its position toward Target plus Offset, its rotation toward
 * the Euler angles in Rotation, and the camera's field of view toward FOV. The Change methods set
 * new goals, and RestorePosition returns to the values captured in Start.
 */
using UnityEngine;

namespace ElvaLia
{
    public class FollowTarget : MonoBehaviour
    {
        public Transform Target;

        public Vector3 Offset;
        public Vector3 Rotation;
        public float FOV;
        public float FollowSpeed;

        public Vector3 DefaultOffset;
        public Vector3 DefaultRotation;
        public float DefaultFOV;

        protected Camera Camera;

        protected virtual void Start()
        {
            Camera = GetComponent<Camera>();

            // Captures the inspector values as the defaults RestorePosition goes back to.
            DefaultOffset = Offset;
            DefaultRotation = Rotation;
            DefaultFOV = FOV;
        }


        protected virtual void Update ()
        {
            float dt = Time.deltaTime;
            
            var pos = Target.position + Offset;
            var rotation = Quaternion.Euler(Rotation);

            float diffFOV = FOV - Camera.fieldOfView;
            // Only an increase is eased. For FOV 60 with the camera at 50 and dt 0.02, the view
            // gains 10 × 0.02 = 0.2. A gap of 0.2 or less, or any lower goal, snaps straight to
            // FOV.
            if (diffFOV <= 0.2)
            {
                Camera.fieldOfView = FOV;
            }
            else
            {
                float slerpRot = diffFOV * dt;
                Camera.fieldOfView += slerpRot;
            }
                
            // Position eases at FollowSpeed × dt per frame, and rotation at a fixed dt × 10.
            transform.position = Vector3.Lerp (transform.position, pos, FollowSpeed * dt);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, dt * 10);
        }


        public void ChangeCameraOffset(Vector3 offset, bool additive = true)
        {
            if (additive)
                Offset += offset;
            else
                Offset = offset;
        }

        public void ChangeCameraRotation(Vector3 rotation)
        {
            Rotation = rotation;
        }

        public void ChangeCameraFOV(float newFOV)
        {
            FOV = newFOV;
        }


        public void RestorePosition()
        {
            Offset = DefaultOffset;
            Rotation = DefaultRotation;
            FOV = DefaultFOV;
        }
    }
}
