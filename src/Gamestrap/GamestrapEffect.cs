/*
 * Base for UI mesh effects: ModifyMesh reads the graphic's vertices as a flat triangle stream and
 * hands that list to the subclass's ModifyVerticesWrapper to edit in place. It then clears the
 * mesh and rebuilds it from the edited list; an inactive effect leaves the mesh untouched.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Gamestrap
{
    public abstract class GamestrapEffect : BaseMeshEffect
    {
        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
            {
                return;
            }

            List<UIVertex> vertexList = new List<UIVertex>();
            vh.GetUIVertexStream(vertexList);

            ModifyVerticesWrapper(vertexList);

            vh.Clear();
            vh.AddUIVertexTriangleStream(vertexList);
        }

        public abstract void ModifyVerticesWrapper(List<UIVertex> vertexList);

        /// <summary>
        /// UIVertex is a struct, so the indexed copy is recolored and then written back into the
        /// list.
        /// </summary>
        public void SetVertexColor(List<UIVertex> vertexList, int index, Color color)
        {
            UIVertex vertex = vertexList[index];
            vertex.color = color;
            vertexList[index] = vertex;
        }
    }
}
