/*
 * Reshapes a 24-vertex box mesh when an offcut is sliced off one of its sides, and returns new
 * vertex and UV arrays instead of editing a mesh. Each of the four face methods slides one whole
 * four-vertex group by moveDistance. It also moves two vertices in each of four other groups, so
 * those faces stretch or shrink. The four UV methods shift matching texture coordinates by a
 * scaled distance and pin one set of four coordinates to a fixed strip taken from the two tables
 * filled in Start. Start must therefore have run before any UV method is called; the vertex
 * methods read no shared state.
 */
using UnityEngine;

public class VertexManipulator : MonoBehaviour
{
    /*For non top/bottom views, the bottom piece's texture co-ordinates are jubled
     * to repeat the same image 4 times. Need to cut the Texture by specifying its Texture Co-ordinate UV.*/
    private Vector2[] cutTextureCoordsBottom = new Vector2[4];
    /*For non top/bottom views, the right piece's texture co-ordinates are jubled
 * to repeat the same image 4 times. Need to cut the Texture by specifying its Texture Co-ordinate UV.*/
    private Vector2[] cutTextureCoordsRight = new Vector2[4];

    /// <summary>
    /// Fills the two UV tables once. Until this runs every entry is a default zero vector, so a UV
    /// method called earlier would pin its coordinates to zero.
    /// </summary>
    void Start()
    {
        //for bottom piece cut the UV.
        cutTextureCoordsBottom[0] = new Vector2(0.1f, 0.000f);
        // The bottom strip spans U 0.1 to 0.8 and V 0 to 0.1. The UV methods read only the V of
        // these entries: indices 0 and 1 supply V 0, and indices 2 and 3 supply V 0.1.
        cutTextureCoordsBottom[1] = new Vector2(0.800f, 0.000f);
        cutTextureCoordsBottom[2] = new Vector2(0.1f, 0.100f);
        cutTextureCoordsBottom[3] = new Vector2(0.800f, 0.100f);

        //for right piece cut the UV.
        cutTextureCoordsRight[0] = new Vector2(0.9f, 0.200f);
        // The right strip spans U 0.9 to 1.0 and V 0.2 to 0.9. The UV methods read only the U of
        // these entries: indices 0 and 1 supply U 0.9, and indices 2 and 3 supply U 1.0.
        cutTextureCoordsRight[1] = new Vector2(0.9f, 0.900f);
        cutTextureCoordsRight[2] = new Vector2(1.000f, 0.200f);
        cutTextureCoordsRight[3] = new Vector2(1.000f, 0.900f);
    }

    /*Called when an offcut is being cut from the front face to move the 
     * front face's vertices on the Z-axis.*/
    public Vector3[] MoveFrontFace(Vector3[] originalVertices, float moveDistance)
    {
        // A fresh array is built and returned, and the caller's array is only read.
        // originalVertices needs at least 24 entries or indexing throws IndexOutOfRangeException,
        // and any entries past index 23 are dropped from the result.
        Vector3[] vertices = new Vector3[24];
        // Vertices 0 to 3 all move, so that whole group slides toward negative Z; for example z
        // 0.5 with moveDistance 0.2 becomes 0.3.
        vertices[0] = new Vector3(originalVertices[0].x, originalVertices[0].y, originalVertices[0].z - moveDistance);
        vertices[1] = new Vector3(originalVertices[1].x, originalVertices[1].y, originalVertices[1].z - moveDistance);
        vertices[2] = new Vector3(originalVertices[2].x, originalVertices[2].y, originalVertices[2].z - moveDistance);
        vertices[3] = new Vector3(originalVertices[3].x, originalVertices[3].y, originalVertices[3].z - moveDistance);

        // Group 4 to 7 is copied unchanged because it is the group MoveBackFace slides. The twelve
        // indices this method moves are exactly the complement of the twelve MoveBackFace moves.
        vertices[4] = new Vector3(originalVertices[4].x, originalVertices[4].y, originalVertices[4].z);
        vertices[5] = new Vector3(originalVertices[5].x, originalVertices[5].y, originalVertices[5].z);
        vertices[6] = new Vector3(originalVertices[6].x, originalVertices[6].y, originalVertices[6].z);
        vertices[7] = new Vector3(originalVertices[7].x, originalVertices[7].y, originalVertices[7].z);

        // In each of the remaining four groups only two of the four vertices move, so those faces
        // change length along Z instead of translating.
        vertices[8] = new Vector3(originalVertices[8].x, originalVertices[8].y, originalVertices[8].z - moveDistance);
        vertices[9] = new Vector3(originalVertices[9].x, originalVertices[9].y, originalVertices[9].z - moveDistance);
        vertices[10] = new Vector3(originalVertices[10].x, originalVertices[10].y, originalVertices[10].z);
        vertices[11] = new Vector3(originalVertices[11].x, originalVertices[11].y, originalVertices[11].z);

        vertices[12] = new Vector3(originalVertices[12].x, originalVertices[12].y, originalVertices[12].z);
        vertices[13] = new Vector3(originalVertices[13].x, originalVertices[13].y, originalVertices[13].z - moveDistance);
        vertices[14] = new Vector3(originalVertices[14].x, originalVertices[14].y, originalVertices[14].z);
        vertices[15] = new Vector3(originalVertices[15].x, originalVertices[15].y, originalVertices[15].z - moveDistance);

        vertices[16] = new Vector3(originalVertices[16].x, originalVertices[16].y, originalVertices[16].z - moveDistance);
        vertices[17] = new Vector3(originalVertices[17].x, originalVertices[17].y, originalVertices[17].z);
        vertices[18] = new Vector3(originalVertices[18].x, originalVertices[18].y, originalVertices[18].z);
        vertices[19] = new Vector3(originalVertices[19].x, originalVertices[19].y, originalVertices[19].z - moveDistance);

        vertices[20] = new Vector3(originalVertices[20].x, originalVertices[20].y, originalVertices[20].z);
        vertices[21] = new Vector3(originalVertices[21].x, originalVertices[21].y, originalVertices[21].z - moveDistance);
        vertices[22] = new Vector3(originalVertices[22].x, originalVertices[22].y, originalVertices[22].z - moveDistance);
        vertices[23] = new Vector3(originalVertices[23].x, originalVertices[23].y, originalVertices[23].z);

        return vertices;
    }

    /*Called when an offcut is being cut from the back face to move the 
    * back face's vertices on the Z-axis.*/
    public Vector3[] MoveBackFace(Vector3[] originalVertices, float moveDistance)
    {
        // Same contract as MoveFrontFace: 24 entries in and a new 24-entry array out, but here the
        // moved vertices gain moveDistance on Z.
        Vector3[] vertices = new Vector3[24];
        vertices[0] = new Vector3(originalVertices[0].x, originalVertices[0].y, originalVertices[0].z);
        vertices[1] = new Vector3(originalVertices[1].x, originalVertices[1].y, originalVertices[1].z);
        vertices[2] = new Vector3(originalVertices[2].x, originalVertices[2].y, originalVertices[2].z);
        vertices[3] = new Vector3(originalVertices[3].x, originalVertices[3].y, originalVertices[3].z);

        // Group 4 to 7 slides as a whole; a vertex at z -0.5 with moveDistance 0.2 ends at -0.3.
        vertices[4] = new Vector3(originalVertices[4].x, originalVertices[4].y, originalVertices[4].z + moveDistance);
        vertices[5] = new Vector3(originalVertices[5].x, originalVertices[5].y, originalVertices[5].z + moveDistance);
        vertices[6] = new Vector3(originalVertices[6].x, originalVertices[6].y, originalVertices[6].z + moveDistance);
        vertices[7] = new Vector3(originalVertices[7].x, originalVertices[7].y, originalVertices[7].z + moveDistance);

        vertices[8] = new Vector3(originalVertices[8].x, originalVertices[8].y, originalVertices[8].z);
        vertices[9] = new Vector3(originalVertices[9].x, originalVertices[9].y, originalVertices[9].z);
        // Groups 8 to 23 each move two vertices here, namely the two per group that MoveFrontFace
        // leaves in place.
        vertices[10] = new Vector3(originalVertices[10].x, originalVertices[10].y, originalVertices[10].z + moveDistance);
        vertices[11] = new Vector3(originalVertices[11].x, originalVertices[11].y, originalVertices[11].z + moveDistance);

        vertices[12] = new Vector3(originalVertices[12].x, originalVertices[12].y, originalVertices[12].z + moveDistance);
        vertices[13] = new Vector3(originalVertices[13].x, originalVertices[13].y, originalVertices[13].z);
        vertices[14] = new Vector3(originalVertices[14].x, originalVertices[14].y, originalVertices[14].z + moveDistance);
        vertices[15] = new Vector3(originalVertices[15].x, originalVertices[15].y, originalVertices[15].z);

        vertices[16] = new Vector3(originalVertices[16].x, originalVertices[16].y, originalVertices[16].z);
        vertices[17] = new Vector3(originalVertices[17].x, originalVertices[17].y, originalVertices[17].z + moveDistance);
        vertices[18] = new Vector3(originalVertices[18].x, originalVertices[18].y, originalVertices[18].z + moveDistance);
        vertices[19] = new Vector3(originalVertices[19].x, originalVertices[19].y, originalVertices[19].z);

        vertices[20] = new Vector3(originalVertices[20].x, originalVertices[20].y, originalVertices[20].z + moveDistance);
        vertices[21] = new Vector3(originalVertices[21].x, originalVertices[21].y, originalVertices[21].z);
        vertices[22] = new Vector3(originalVertices[22].x, originalVertices[22].y, originalVertices[22].z);
        vertices[23] = new Vector3(originalVertices[23].x, originalVertices[23].y, originalVertices[23].z + moveDistance);

        return vertices;
    }

    /*Called when an offcut is being cut from the left face to move the 
    * left face's vertices on the X-axis.*/
    public Vector3[] MoveLeftFace(Vector3[] originalVertices, float moveDistance)
    {
        // Adds moveDistance on X to twelve vertices, the complement of the twelve that
        // MoveRightFace subtracts from, so together the two methods touch every vertex exactly
        // once.
        Vector3[] vertices = new Vector3[24];
        vertices[0] = new Vector3(originalVertices[0].x, originalVertices[0].y, originalVertices[0].z);
        // The moved ones are 1 and 3, 5 and 7, 9 and 11, and then 13 and 14, so the choice is not
        // a plain odd-index rule.
        vertices[1] = new Vector3(originalVertices[1].x + moveDistance, originalVertices[1].y, originalVertices[1].z);
        vertices[2] = new Vector3(originalVertices[2].x, originalVertices[2].y, originalVertices[2].z);
        vertices[3] = new Vector3(originalVertices[3].x + moveDistance, originalVertices[3].y, originalVertices[3].z);

        vertices[4] = new Vector3(originalVertices[4].x, originalVertices[4].y, originalVertices[4].z);
        vertices[5] = new Vector3(originalVertices[5].x + moveDistance, originalVertices[5].y, originalVertices[5].z);
        vertices[6] = new Vector3(originalVertices[6].x, originalVertices[6].y, originalVertices[6].z);
        vertices[7] = new Vector3(originalVertices[7].x + moveDistance, originalVertices[7].y, originalVertices[7].z);

        vertices[8] = new Vector3(originalVertices[8].x, originalVertices[8].y, originalVertices[8].z);
        vertices[9] = new Vector3(originalVertices[9].x + moveDistance, originalVertices[9].y, originalVertices[9].z);
        vertices[10] = new Vector3(originalVertices[10].x, originalVertices[10].y, originalVertices[10].z);
        vertices[11] = new Vector3(originalVertices[11].x + moveDistance, originalVertices[11].y, originalVertices[11].z);

        vertices[12] = new Vector3(originalVertices[12].x, originalVertices[12].y, originalVertices[12].z);
        vertices[13] = new Vector3(originalVertices[13].x + moveDistance, originalVertices[13].y, originalVertices[13].z);
        vertices[14] = new Vector3(originalVertices[14].x + moveDistance, originalVertices[14].y, originalVertices[14].z);
        vertices[15] = new Vector3(originalVertices[15].x, originalVertices[15].y, originalVertices[15].z);

        // Group 16 to 19 translates whole; x 0.3 with moveDistance 0.1 becomes 0.4.
        vertices[16] = new Vector3(originalVertices[16].x + moveDistance, originalVertices[16].y, originalVertices[16].z);
        vertices[17] = new Vector3(originalVertices[17].x + moveDistance, originalVertices[17].y, originalVertices[17].z);
        vertices[18] = new Vector3(originalVertices[18].x + moveDistance, originalVertices[18].y, originalVertices[18].z);
        vertices[19] = new Vector3(originalVertices[19].x + moveDistance, originalVertices[19].y, originalVertices[19].z);

        // Group 20 to 23 is the group MoveRightFace slides, and it stays fixed here.
        vertices[20] = new Vector3(originalVertices[20].x, originalVertices[20].y, originalVertices[20].z);
        vertices[21] = new Vector3(originalVertices[21].x, originalVertices[21].y, originalVertices[21].z);
        vertices[22] = new Vector3(originalVertices[22].x, originalVertices[22].y, originalVertices[22].z);
        vertices[23] = new Vector3(originalVertices[23].x, originalVertices[23].y, originalVertices[23].z);

        return vertices;
    }

    /*Called when an offcut is being cut from the right face to move the 
    * right face's vertices on the X-axis. The X-axis for the cube faces on Sphere and Capsule
    * is flipped as they are originally made in Cinema4D.*/
    public Vector3[] MoveRightFace(Vector3[] originalVertices, float moveDistance)
    {
        // Subtracts moveDistance on X from 0, 2, 4, 6, 8, 10, 12 and 15 and from the whole group
        // 20 to 23, leaving group 16 to 19 untouched.
        Vector3[] vertices = new Vector3[24];
        vertices[0] = new Vector3(originalVertices[0].x - moveDistance, originalVertices[0].y, originalVertices[0].z);
        vertices[1] = new Vector3(originalVertices[1].x, originalVertices[1].y, originalVertices[1].z);
        vertices[2] = new Vector3(originalVertices[2].x - moveDistance, originalVertices[2].y, originalVertices[2].z);
        vertices[3] = new Vector3(originalVertices[3].x, originalVertices[3].y, originalVertices[3].z);

        vertices[4] = new Vector3(originalVertices[4].x - moveDistance, originalVertices[4].y, originalVertices[4].z);
        vertices[5] = new Vector3(originalVertices[5].x, originalVertices[5].y, originalVertices[5].z);
        vertices[6] = new Vector3(originalVertices[6].x - moveDistance, originalVertices[6].y, originalVertices[6].z);
        vertices[7] = new Vector3(originalVertices[7].x, originalVertices[7].y, originalVertices[7].z);

        vertices[8] = new Vector3(originalVertices[8].x - moveDistance, originalVertices[8].y, originalVertices[8].z);
        vertices[9] = new Vector3(originalVertices[9].x, originalVertices[9].y, originalVertices[9].z);
        vertices[10] = new Vector3(originalVertices[10].x - moveDistance, originalVertices[10].y, originalVertices[10].z);
        vertices[11] = new Vector3(originalVertices[11].x, originalVertices[11].y, originalVertices[11].z);

        vertices[12] = new Vector3(originalVertices[12].x - moveDistance, originalVertices[12].y, originalVertices[12].z);
        vertices[13] = new Vector3(originalVertices[13].x, originalVertices[13].y, originalVertices[13].z);
        vertices[14] = new Vector3(originalVertices[14].x, originalVertices[14].y, originalVertices[14].z);
        vertices[15] = new Vector3(originalVertices[15].x - moveDistance, originalVertices[15].y, originalVertices[15].z);

        vertices[16] = new Vector3(originalVertices[16].x, originalVertices[16].y, originalVertices[16].z);
        vertices[17] = new Vector3(originalVertices[17].x, originalVertices[17].y, originalVertices[17].z);
        vertices[18] = new Vector3(originalVertices[18].x, originalVertices[18].y, originalVertices[18].z);
        vertices[19] = new Vector3(originalVertices[19].x, originalVertices[19].y, originalVertices[19].z);

        // Group 20 to 23 translates whole; x -0.4 with moveDistance 0.1 becomes -0.5.
        vertices[20] = new Vector3(originalVertices[20].x - moveDistance, originalVertices[20].y, originalVertices[20].z);
        vertices[21] = new Vector3(originalVertices[21].x - moveDistance, originalVertices[21].y, originalVertices[21].z);
        vertices[22] = new Vector3(originalVertices[22].x - moveDistance, originalVertices[22].y, originalVertices[22].z);
        vertices[23] = new Vector3(originalVertices[23].x - moveDistance, originalVertices[23].y, originalVertices[23].z);

        return vertices;
    }

    /*Called when an offcut is being cut from the front face to move the 
    * front face's UV co-ordinates on the Y-axis. This is need to keep the same
     * texture for all the changed faces on cuts.*/
    public Vector2[] MoveFrontUVs(Vector2[] originalUVs, float moveDistance)
    {
        // The mesh distance is scaled before it is used in UV space; a moveDistance of 0.5 shifts
        // V by 0.035. Only the local parameter is reassigned, so the caller's value is unaffected.
        moveDistance = moveDistance * 0.07f;
        // This array holds UVs despite its name. Each new Vector3 is narrowed to a Vector2 by
        // Unity's implicit conversion, which drops the zero Z. All 24 slots are written below, so
        // none is left at its default.
        Vector2[] vertices = new Vector2[24];
        // Group 0 to 3 keeps its U but takes V from the bottom strip: 0 for indices 0 and 1 and
        // 0.1 for 2 and 3. The slid face therefore shows the same thin band whatever its previous
        // UVs were.
        vertices[2] = new Vector3(originalUVs[2].x, cutTextureCoordsBottom[2].y);
        vertices[3] = new Vector3(originalUVs[3].x, cutTextureCoordsBottom[3].y);
        vertices[0] = new Vector3(originalUVs[0].x, cutTextureCoordsBottom[0].y);
        vertices[1] = new Vector3(originalUVs[1].x, cutTextureCoordsBottom[1].y);

        vertices[6] = new Vector3(originalUVs[6].x, originalUVs[6].y);
        vertices[7] = new Vector3(originalUVs[7].x, originalUVs[7].y);
        vertices[10] = new Vector3(originalUVs[10].x, originalUVs[10].y);
        vertices[11] = new Vector3(originalUVs[11].x, originalUVs[11].y);

        vertices[4] = new Vector3(originalUVs[4].x, originalUVs[4].y);
        vertices[5] = new Vector3(originalUVs[5].x, originalUVs[5].y);
        // In the side groups, two coordinates each gain the scaled distance in V: 8 and 9, 12 and
        // 14, 17 and 18, and 20 and 23. The rest are copied unchanged.
        vertices[8] = new Vector3(originalUVs[8].x, originalUVs[8].y + moveDistance);
        vertices[9] = new Vector3(originalUVs[9].x, originalUVs[9].y + moveDistance);

        vertices[15] = new Vector3(originalUVs[15].x, originalUVs[15].y);
        vertices[13] = new Vector3(originalUVs[13].x, originalUVs[13].y);
        vertices[12] = new Vector3(originalUVs[12].x, originalUVs[12].y + moveDistance);
        vertices[14] = new Vector3(originalUVs[14].x, originalUVs[14].y + moveDistance);

        vertices[19] = new Vector3(originalUVs[19].x, originalUVs[19].y);
        vertices[17] = new Vector3(originalUVs[17].x, originalUVs[17].y + moveDistance);
        vertices[16] = new Vector3(originalUVs[16].x, originalUVs[16].y);
        vertices[18] = new Vector3(originalUVs[18].x, originalUVs[18].y + moveDistance);

        vertices[23] = new Vector3(originalUVs[23].x, originalUVs[23].y + moveDistance);
        vertices[21] = new Vector3(originalUVs[21].x, originalUVs[21].y);
        vertices[20] = new Vector3(originalUVs[20].x, originalUVs[20].y + moveDistance);
        vertices[22] = new Vector3(originalUVs[22].x, originalUVs[22].y);

        return vertices;
    }

    /*Called when an offcut is being cut from the back face to move the 
    * back face's UV co-ordinates on the Y-axis. This is need to keep the same
     * texture for all the changed faces on cuts.*/
    public Vector2[] MoveBackUVs(Vector2[] originalUVs, float moveDistance)
    {
        // Mirrors MoveFrontUVs but subtracts the scaled distance from V; for example, moveDistance
        // 0.5 takes 0.035 off.
        moveDistance = moveDistance * 0.07f;
        Vector2[] vertices = new Vector2[24];
        vertices[2] = new Vector3(originalUVs[2].x, originalUVs[2].y);
        vertices[3] = new Vector3(originalUVs[3].x, originalUVs[3].y);
        vertices[0] = new Vector3(originalUVs[0].x, originalUVs[0].y);
        vertices[1] = new Vector3(originalUVs[1].x, originalUVs[1].y);

        // Indices 6, 7, 10 and 11 keep their U but are pinned to the bottom strip's V: 6 and 7 get
        // 0.1, and 10 and 11 get 0.
        vertices[6] = new Vector3(originalUVs[6].x, cutTextureCoordsBottom[2].y);
        vertices[7] = new Vector3(originalUVs[7].x, cutTextureCoordsBottom[3].y);
        vertices[10] = new Vector3(originalUVs[10].x, cutTextureCoordsBottom[0].y);
        vertices[11] = new Vector3(originalUVs[11].x, cutTextureCoordsBottom[1].y);

        // Lowered in V: 4 and 5, 13 and 15, 16 and 19, and 21 and 22. Group 0 to 3 above is copied
        // unchanged.
        vertices[4] = new Vector3(originalUVs[4].x, originalUVs[4].y - moveDistance);
        vertices[5] = new Vector3(originalUVs[5].x, originalUVs[5].y - moveDistance);
        vertices[8] = new Vector3(originalUVs[8].x, originalUVs[8].y);
        vertices[9] = new Vector3(originalUVs[9].x, originalUVs[9].y);

        vertices[15] = new Vector3(originalUVs[15].x, originalUVs[15].y - moveDistance);
        vertices[13] = new Vector3(originalUVs[13].x, originalUVs[13].y - moveDistance);
        vertices[12] = new Vector3(originalUVs[12].x, originalUVs[12].y);
        vertices[14] = new Vector3(originalUVs[14].x, originalUVs[14].y);

        vertices[19] = new Vector3(originalUVs[19].x, originalUVs[19].y - moveDistance);
        vertices[17] = new Vector3(originalUVs[17].x, originalUVs[17].y);
        vertices[16] = new Vector3(originalUVs[16].x, originalUVs[16].y - moveDistance);
        vertices[18] = new Vector3(originalUVs[18].x, originalUVs[18].y);

        vertices[23] = new Vector3(originalUVs[23].x, originalUVs[23].y);
        vertices[21] = new Vector3(originalUVs[21].x, originalUVs[21].y - moveDistance);
        vertices[20] = new Vector3(originalUVs[20].x, originalUVs[20].y);
        vertices[22] = new Vector3(originalUVs[22].x, originalUVs[22].y - moveDistance);

        return vertices;
    }

    /*Called when an offcut is being cut from the left face to move the 
 * left face's UV co-ordinates on the U-axis. This is need to keep the same
  * texture for all the changed faces on cuts.*/
    public Vector2[] MoveLeftUVs(Vector2[] originalUVs, float moveDistance)
    {
        // Scales the distance the same way but subtracts it from U; 0.5 takes 0.035 off.
        moveDistance = moveDistance * 0.07f;
        Vector2[] vertices = new Vector2[24];
        vertices[2] = new Vector3(originalUVs[2].x, originalUVs[2].y);
        // Lowered in U: 1 and 3, 5 and 9, 6 and 10, and 13 and 14. Their partner coordinates keep
        // their U.
        vertices[3] = new Vector3(originalUVs[3].x - moveDistance, originalUVs[3].y);
        vertices[0] = new Vector3(originalUVs[0].x, originalUVs[0].y);
        vertices[1] = new Vector3(originalUVs[1].x - moveDistance, originalUVs[1].y);

        vertices[6] = new Vector3(originalUVs[6].x - moveDistance, originalUVs[6].y);
        vertices[7] = new Vector3(originalUVs[7].x, originalUVs[7].y);
        vertices[10] = new Vector3(originalUVs[10].x - moveDistance, originalUVs[10].y);
        vertices[11] = new Vector3(originalUVs[11].x, originalUVs[11].y);

        vertices[4] = new Vector3(originalUVs[4].x, originalUVs[4].y);
        vertices[5] = new Vector3(originalUVs[5].x - moveDistance, originalUVs[5].y);
        vertices[8] = new Vector3(originalUVs[8].x, originalUVs[8].y);
        vertices[9] = new Vector3(originalUVs[9].x - moveDistance, originalUVs[9].y);

        vertices[15] = new Vector3(originalUVs[15].x, originalUVs[15].y);
        vertices[13] = new Vector3(originalUVs[13].x - moveDistance, originalUVs[13].y);
        vertices[12] = new Vector3(originalUVs[12].x, originalUVs[12].y);
        vertices[14] = new Vector3(originalUVs[14].x - moveDistance, originalUVs[14].y);

        // Group 16 to 19, which MoveLeftFace slides, keeps its V but takes U from the right strip:
        // 1.0 for 19 and 17 and 0.9 for 16 and 18.
        vertices[19] = new Vector3(cutTextureCoordsRight[2].x, originalUVs[19].y);
        vertices[17] = new Vector3(cutTextureCoordsRight[3].x, originalUVs[17].y);
        vertices[16] = new Vector3(cutTextureCoordsRight[0].x, originalUVs[16].y);
        vertices[18] = new Vector3(cutTextureCoordsRight[1].x, originalUVs[18].y);

        // Group 20 to 23 is copied unchanged, just as its vertices stay put in MoveLeftFace.
        vertices[23] = new Vector3(originalUVs[23].x, originalUVs[23].y);
        vertices[21] = new Vector3(originalUVs[21].x, originalUVs[21].y);
        vertices[20] = new Vector3(originalUVs[20].x, originalUVs[20].y);
        vertices[22] = new Vector3(originalUVs[22].x, originalUVs[22].y);

        return vertices;
    }

    /*Called when an offcut is being cut from the right face to move the 
* right face's UV co-ordinates on the U-axis. This is need to keep the same
 * texture for all the changed faces on cuts.*/
    public Vector2[] MoveRightUVs(Vector2[] originalUVs, float moveDistance)
    {
        // Adds the scaled distance to U; 0.5 adds 0.035.
        moveDistance = moveDistance * 0.07f;
        Vector2[] vertices = new Vector2[24];
        // Raised in U: 0 and 2, 4 and 8, 7 and 11, and 12 and 15.
        vertices[2] = new Vector3(originalUVs[2].x + moveDistance, originalUVs[2].y);
        vertices[3] = new Vector3(originalUVs[3].x, originalUVs[3].y);
        vertices[0] = new Vector3(originalUVs[0].x + moveDistance, originalUVs[0].y);
        vertices[1] = new Vector3(originalUVs[1].x, originalUVs[1].y);

        vertices[6] = new Vector3(originalUVs[6].x, originalUVs[6].y);
        vertices[7] = new Vector3(originalUVs[7].x + moveDistance, originalUVs[7].y);
        vertices[10] = new Vector3(originalUVs[10].x, originalUVs[10].y);
        vertices[11] = new Vector3(originalUVs[11].x + moveDistance, originalUVs[11].y);

        vertices[4] = new Vector3(originalUVs[4].x + moveDistance, originalUVs[4].y);
        vertices[5] = new Vector3(originalUVs[5].x, originalUVs[5].y);
        vertices[8] = new Vector3(originalUVs[8].x + moveDistance, originalUVs[8].y);
        vertices[9] = new Vector3(originalUVs[9].x, originalUVs[9].y);

        vertices[15] = new Vector3(originalUVs[15].x + moveDistance, originalUVs[15].y);
        vertices[13] = new Vector3(originalUVs[13].x, originalUVs[13].y);
        vertices[12] = new Vector3(originalUVs[12].x + moveDistance, originalUVs[12].y);
        vertices[14] = new Vector3(originalUVs[14].x, originalUVs[14].y);

        // Group 16 to 19 is copied unchanged, matching MoveRightFace, which leaves those vertices
        // alone.
        vertices[19] = new Vector3(originalUVs[19].x, originalUVs[19].y);
        vertices[17] = new Vector3(originalUVs[17].x, originalUVs[17].y);
        vertices[16] = new Vector3(originalUVs[16].x, originalUVs[16].y);
        vertices[18] = new Vector3(originalUVs[18].x, originalUVs[18].y);

        // Group 20 to 23, which MoveRightFace slides, is pinned to the right strip's U: 1.0 for 23
        // and 21 and 0.9 for 20 and 22. The cut face therefore shows the same narrow band on every
        // call.
        vertices[23] = new Vector3(cutTextureCoordsRight[2].x, originalUVs[23].y);
        vertices[21] = new Vector3(cutTextureCoordsRight[3].x, originalUVs[21].y);
        vertices[20] = new Vector3(cutTextureCoordsRight[0].x, originalUVs[20].y);
        vertices[22] = new Vector3(cutTextureCoordsRight[1].x, originalUVs[22].y);

        return vertices;
    }

}
