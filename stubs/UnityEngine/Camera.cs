// Stand-in of Unity's Camera, written from the scripts' use (never from Unity's source).
using System;

namespace UnityEngine
{
    /// <summary>
    /// A perspective camera: field of view 60 degrees, on a 1920x1080 screen, near plane at 0.3.
    /// </summary>
    public class Camera : Behaviour
    {
        private const float FieldOfView = 60, ScreenWidth = 1920, ScreenHeight = 1080, Near = 0.3f;

        /// <summary>The first enabled camera tagged "MainCamera" on an active object of the scene.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    if (go.tag == "MainCamera" && go.Running)
                    {
                        foreach (Component c in go.m_Components)
                        {
                            if (c is Camera cam && cam.enabled)
                            {
                                return cam;
                            }
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>A ray from the near plane through the screen point (pixels, origin bottom left).</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tan = (float)Math.Tan(FieldOfView * Math.PI / 360);
            var local = new Vector3((pos.x / ScreenWidth * 2 - 1) * tan * ScreenWidth / ScreenHeight,
                (pos.y / ScreenHeight * 2 - 1) * tan, 1);
            Vector3 dir = transform.TransformDirection(local);
            return new Ray(transform.position + dir * Near, dir);
        }
    }
}
