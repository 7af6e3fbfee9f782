/*
 * UI mesh effect that recolours a Graphic's vertices with a vertical gradient, from bottomColor at
 * the lowest vertex to topColor at the highest. ModifyMesh reads the mesh as a triangle vertex
 * stream and ModifyVertices rewrites the colours in place. The mesh is then rebuilt from that
 * stream.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
    [SerializeField] private Color32 topColor = Color.white;
    [SerializeField] private Color32 bottomColor = Color.black;

    public Gradient() {}
    
    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
            return;

        List<UIVertex> vertexList = new List<UIVertex>();
        vh.GetUIVertexStream(vertexList);

        ModifyVertices(vertexList);

        vh.Clear();
        vh.AddUIVertexTriangleStream(vertexList);
    }

    public void ModifyVertices(List<UIVertex> vertexList) {
        var count = vertexList.Count;
        if (count == 0)
            return;
        float topY, bottomY;
        // Both bounds start at the first vertex, so a single pass finds the lowest and highest y.
        topY = vertexList[0].position.y;
        bottomY = vertexList[0].position.y;
        for (int i = 1; i < count; i++) {
            float y = vertexList[i].position.y;
            if (y > topY)
                topY = y;
            else if (y < bottomY)
                bottomY = y;
        }

        float uiElementHeight = topY - bottomY;
        for (int i = 0; i < count; i++) {
            UIVertex uiVertex = vertexList[i];
            // The factor is the vertex's relative height: with bottomY 0, topY 20 and a vertex at
            // y 5, it is 0.25, a quarter of the way from bottomColor to topColor.
            uiVertex.color = Color32.Lerp(bottomColor, topColor, (uiVertex.position.y - bottomY) / uiElementHeight);
            vertexList[i] = uiVertex;
        }
    }
}
