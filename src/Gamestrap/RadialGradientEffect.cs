/*
 * Tints each UI vertex from centerColor toward white by its distance from centerPosition, and
 * reaches plain white at radius; in the editor a gizmo sphere is drawn at the object's position
 * offset by centerPosition.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gamestrap
{
    [AddComponentMenu("UI/Gamestrap UI/Directional Gradient")]
    public class RadialGradientEffect : GamestrapEffect
    {
        public Vector2 centerPosition;
        public float radius;
        public Color centerColor = Color.white;

        public void OnDrawGizmos()
        {
            Gizmos.DrawSphere(this.transform.position + (Vector3)centerPosition, 2);
        }

        /// <param name="vertexList">The list of the vertex UI</param>
        public override void ModifyVerticesWrapper(List<UIVertex> vertexList)
        {
            if (!IsActive() || vertexList.Count < 4)
            {
                return;
            }

            // A zero radius is replaced by 1 on the field itself, which keeps the division below
            // defined.
            if (radius == 0)
                radius = 1;

            for (int i = 0; i < vertexList.Count; ++i)
            {
                UIVertex vertex = vertexList[i];
                // Example: with radius 10, a vertex 5 units from the center gets t = 0.5, halfway
                // between centerColor and white; past 10 the clamp holds t at 1.
                vertex.color = (Color)vertex.color * Color.Lerp(centerColor, Color.white,Mathf.Clamp01(((Vector2)vertex.position - centerPosition).magnitude / radius));
                vertexList[i] = vertex;
            }
        }
    }
}
