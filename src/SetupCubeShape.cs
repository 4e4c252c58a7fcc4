/*
 * Reshapes this object's cube mesh into a box whose half-extents come from
 * poolObjects.platformHalfSize. When the material has a main texture, it also maps each face to
 * its own region of that texture. Start launches ShapePlatform, which checks the material for a
 * texture on up to 10 frames before editing the mesh. Vertex positions are always rewritten, but
 * UVs only when a texture was found; otherwise the mesh keeps its existing UVs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.

public class SetupCubeShape : MonoBehaviour
{
    [SerializeField] PoolObjects poolObjects;
    /// <summary>
    /// Counts the frames spent waiting for a texture; the wait ends once this reaches 10.
    /// </summary>
    int tryCount = 0;
    void Start()
    {
        StartCoroutine(ShapePlatform());
    }

    IEnumerator ShapePlatform()
    {
        Texture materialTexture = null;

        // Wait till material emerges.
        while (materialTexture == null && tryCount < 10)
        {
            // Read again on each frame in case the texture is assigned after Start; the loop stops
            // at the first non-null texture.
            materialTexture = GetComponent<Renderer>().material.mainTexture;
            tryCount++;
            yield return null;
        }

        // MeshFilter.mesh gives this object its own copy of the mesh, so the edits below leave the
        // shared mesh asset unchanged.
        Mesh baseMesh = GetComponent<MeshFilter>().mesh;

        //TOP/BOTTOM FACE
        Vector3[] newVertices = new Vector3[24];
		// Only positions change and the existing triangles are kept, so these 24 entries must
		// follow the base mesh's vertex order. By face: 0 to 3 lie on +z; 6, 7, 10 and 11 on -z;
		// 4, 5, 8 and 9 on +y; 12 to 15 on -y; 16 to 19 on -x; and 20 to 23 on +x.
		newVertices[0] = new Vector3(poolObjects.platformHalfSize.x, -poolObjects.platformHalfSize.y, poolObjects.platformHalfSize.z);
        newVertices[1] = new Vector3(-poolObjects.platformHalfSize.x, -poolObjects.platformHalfSize.y, poolObjects.platformHalfSize.z);
        newVertices[2] = new Vector3(poolObjects.platformHalfSize.x, poolObjects.platformHalfSize.y, poolObjects.platformHalfSize.z);
        newVertices[3] = new Vector3(-poolObjects.platformHalfSize.x, poolObjects.platformHalfSize.y, poolObjects.platformHalfSize.z);
		newVertices[4] = new Vector3(poolObjects.platformHalfSize.x, poolObjects.platformHalfSize.y, -poolObjects.platformHalfSize.z);
        newVertices[5] = new Vector3(-poolObjects.platformHalfSize.x, poolObjects.platformHalfSize.y, -poolObjects.platformHalfSize.z);
        newVertices[6] = new Vector3(poolObjects.platformHalfSize.x, -poolObjects.platformHalfSize.y, -poolObjects.platformHalfSize.z);
        newVertices[7] = new Vector3(-poolObjects.platformHalfSize.x, -poolObjects.platformHalfSize.y, -poolObjects.platformHalfSize.z);
        //3D SIDES
        newVertices[8] = new Vector3(poolObjects.platformHalfSize.x, poolObjects.platformHalfSize.y, poolObjects.platformHalfSize.z);
        newVertices[9] = new Vector3(-poolObjects.platformHalfSize.x, poolObjects.platformHalfSize.y, poolObjects.platformHalfSize.z);
        newVertices[10] = new Vector3(poolObjects.platformHalfSize.x, poolObjects.platformHalfSize.y, -poolObjects.platformHalfSize.z);
        newVertices[11] = new Vector3(-poolObjects.platformHalfSize.x, poolObjects.platformHalfSize.y, -poolObjects.platformHalfSize.z);
        newVertices[12] = new Vector3(poolObjects.platformHalfSize.x, -poolObjects.platformHalfSize.y, -poolObjects.platformHalfSize.z);
        newVertices[13] = new Vector3(-poolObjects.platformHalfSize.x, -poolObjects.platformHalfSize.y, poolObjects.platformHalfSize.z);
        newVertices[14] = new Vector3(-poolObjects.platformHalfSize.x, -poolObjects.platformHalfSize.y, -poolObjects.platformHalfSize.z);
        newVertices[15] = new Vector3(poolObjects.platformHalfSize.x, -poolObjects.platformHalfSize.y, poolObjects.platformHalfSize.z);
        //LEFT/RIGHT SIDES
        newVertices[16] = new Vector3(-poolObjects.platformHalfSize.x, -poolObjects.platformHalfSize.y, poolObjects.platformHalfSize.z);
        newVertices[17] = new Vector3(-poolObjects.platformHalfSize.x, poolObjects.platformHalfSize.y, -poolObjects.platformHalfSize.z);
        newVertices[18] = new Vector3(-poolObjects.platformHalfSize.x, -poolObjects.platformHalfSize.y, -poolObjects.platformHalfSize.z);
        newVertices[19] = new Vector3(-poolObjects.platformHalfSize.x, poolObjects.platformHalfSize.y, poolObjects.platformHalfSize.z);
        newVertices[20] = new Vector3(poolObjects.platformHalfSize.x, -poolObjects.platformHalfSize.y, -poolObjects.platformHalfSize.z);
        newVertices[21] = new Vector3(poolObjects.platformHalfSize.x, poolObjects.platformHalfSize.y, poolObjects.platformHalfSize.z);
        newVertices[22] = new Vector3(poolObjects.platformHalfSize.x, -poolObjects.platformHalfSize.y, poolObjects.platformHalfSize.z);
        newVertices[23] = new Vector3(poolObjects.platformHalfSize.x, poolObjects.platformHalfSize.y, -poolObjects.platformHalfSize.z);


        baseMesh.vertices = newVertices;

        if (materialTexture != null)
        {
            // Turns 5 texels into a UV fraction of the texture width, used to inset every region
            // from its edges; a 256-wide texture gives about 0.0195. The same fraction is also
            // applied to v.
            float pixelSize = 5 / (float)materialTexture.width;

            Vector2[] newUVs = new Vector2[24];

            // The +z face maps to v 0.1 to 0.2, and the -z group below maps to v 0.9 to 1.0, both
            // across u 0.1 to 0.8.
            newUVs[2] = new Vector2(0.1f + pixelSize, 0.2f - pixelSize);
            newUVs[3] = new Vector2(0.8f - pixelSize, 0.2f - pixelSize);
            newUVs[0] = new Vector2(0.1f + pixelSize, 0.1f + pixelSize);
            newUVs[1] = new Vector2(0.8f - pixelSize, 0.1f + pixelSize);

            newUVs[6] = new Vector2(0.8f - pixelSize, 0.9f + pixelSize);
            newUVs[7] = new Vector2(0.1f + pixelSize, 0.9f + pixelSize);
            newUVs[10] = new Vector2(0.8f - pixelSize, 1.0f - pixelSize);
            newUVs[11] = new Vector2(0.1f + pixelSize, 1.0f - pixelSize);

            // The +y face and the -y face after it share the central area, u 0.1 to 0.8 by v 0.2
            // to 0.9.
            newUVs[4] = new Vector2(0.1f + pixelSize, 0.9f - pixelSize);
            newUVs[5] = new Vector2(0.8f - pixelSize, 0.9f - pixelSize);
            newUVs[8] = new Vector2(0.1f + pixelSize, 0.2f + pixelSize);
            newUVs[9] = new Vector2(0.8f - pixelSize, 0.2f + pixelSize);

            newUVs[15] = new Vector2(0.1f + pixelSize, 0.9f - pixelSize);
            newUVs[13] = new Vector2(0.8f - pixelSize, 0.9f - pixelSize);
            newUVs[12] = new Vector2(0.1f + pixelSize, 0.2f + pixelSize);
            newUVs[14] = new Vector2(0.8f - pixelSize, 0.2f + pixelSize);

            // The -x face takes the column at u 0 to 0.1, and the +x face the column at u 0.8 to
            // 0.9, both over v 0.2 to 0.9.
            newUVs[19] = new Vector2(0.1f - pixelSize, 0.9f - pixelSize);
            newUVs[17] = new Vector2(0.1f - pixelSize, 0.2f + pixelSize);
            newUVs[16] = new Vector2(0.0f + pixelSize, 0.9f - pixelSize);
            newUVs[18] = new Vector2(0.0f + pixelSize, 0.2f + pixelSize);

            newUVs[23] = new Vector2(0.8f + pixelSize, 0.2f + pixelSize);
            newUVs[21] = new Vector2(0.8f + pixelSize, 0.9f - pixelSize);
            newUVs[20] = new Vector2(0.9f - pixelSize, 0.2f + pixelSize);
            newUVs[22] = new Vector2(0.9f - pixelSize, 0.9f - pixelSize);

            baseMesh.uv = newUVs;
        }

        // Bounds and normals are rebuilt so culling and lighting follow the new extents and the
        // kept triangles.
        baseMesh.RecalculateBounds();
        baseMesh.RecalculateNormals();
        baseMesh.Optimize();
    }
}
