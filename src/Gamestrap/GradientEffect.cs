/*
 * Colors a UI graphic with a vertical gradient from bottom to top, hooked into the mesh rebuild
 * through the base class.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gamestrap
{
    [AddComponentMenu("UI/Gamestrap UI/Gradient")]
    public class GradientEffect : GamestrapEffect
    {
        public Color top = Color.white;
        public Color bottom = Color.white;

        /// <param name="vertexList">The list of the vertex UI</param>
        public override void ModifyVerticesWrapper(List<UIVertex> vertexList)
        {
            if (!IsActive() || vertexList.Count < 4)
            {
                return;
            }

            // A six-vertex stream is one quad as two triangles; indices 1 to 3 are taken as the
            // top and 0, 4 and 5 as the bottom, and these colors replace the vertex color rather
            // than tinting it.
            if (vertexList.Count == 6)
            {
                SetVertexColor(vertexList, 0, bottom);
                SetVertexColor(vertexList, 1, top);
                SetVertexColor(vertexList, 2, top);
                SetVertexColor(vertexList, 3, top);
                SetVertexColor(vertexList, 4, bottom);
                SetVertexColor(vertexList, 5, bottom);
            }
            else
            {
                // Other meshes take the last vertex's y as the bottom and the first's as the top,
                // then tint each vertex by its relative height: with minY 0 and maxY 100, a vertex
                // at y 25 is multiplied by the color a quarter of the way from bottom to top.
                float minY = vertexList[vertexList.Count - 1].position.y;
                float maxY = vertexList[0].position.y;
                float height = maxY - minY;
                for (int i = 0; i < vertexList.Count; ++i)
                {
                    UIVertex vertex = vertexList[i];
                    vertex.color = (Color)vertex.color * Color.Lerp(bottom, top, (vertex.position.y - minY) / height);
                    vertexList[i] = vertex;
                }
            }
        }
    }
}
