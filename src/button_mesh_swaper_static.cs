/*
 * Builds a unit quad on its MeshFilter and shows one quarter of a 2x2 texture atlas on it, chosen
 * by id. Because it runs in edit mode too, each enable reapplies the current id, so the quarter
 * set in the Inspector shows in the editor as well as in play.
 */
using UnityEngine;

[ExecuteInEditMode]
public class button_mesh_swaper_static:MonoBehaviour {

    public int id = -1;

    MeshFilter MF;
    Mesh mesh;

    /// <summary>
    /// Builds the quad only while MF is unset. It is 1 by 1 and centred on the origin, with corners
    /// ordered top-left, top-right, bottom-right, bottom-left. Triangles 0-1-2 and 2-3-0 cover it,
    /// and every normal faces +Z.
    /// </summary>
    void Setup() {
        if(MF==null){
            MF = GetComponent<MeshFilter>();
            mesh = new Mesh();
            Vector3[] vertices = new Vector3[4];
            vertices[0] = -Vector3.right*0.5f+Vector3.up*0.5f;
            vertices[1] = Vector3.right*0.5f+Vector3.up*0.5f;
            vertices[2] = Vector3.right*0.5f-Vector3.up*0.5f;
            vertices[3] = -Vector3.right*0.5f-Vector3.up*0.5f;
            int[] triangles = new int[6];
            triangles[0] = 0;
            triangles[1] = 1;
            triangles[2] = 2;

            triangles[3] = 2;
            triangles[4] = 3;
            triangles[5] = 0;
            Vector3[] normals = new Vector3[4];
            normals[0] = Vector3.forward;
            normals[1] = Vector3.forward;
            normals[2] = Vector3.forward;
            normals[3] = Vector3.forward;
            mesh.vertices = vertices;
            mesh.triangles = triangles;
            mesh.normals = normals;
            MF.mesh = mesh;
        }
    }

    void OnEnable() {
        Change(id);
    }

    /// <summary>
    /// Setup runs first, so Change works even if called before OnEnable.
    /// </summary>
    public void Change(int value) {
        Setup();
        id = value;
        Vector2[] uv = new Vector2[4];
        Vector2 offset;
        // id 0 picks the top-left quarter (offset 0,0.5), id 1 the top-right (0.5,0.5), and any
        // other value the bottom-left (0,0); the bottom-right quarter is never chosen.
        if(id == 0) {
            offset = Vector2.up*0.5f;
        } else if(id == 1) {
            offset = Vector2.one*0.5f;
        } else{
            offset = Vector2.zero*0.5f;
        };
        // Each UV matches the vertex of the same index. For id 1, uv[0] becomes (0.5,1) and uv[2]
        // becomes (1,0.5), spanning the top-right quarter.
        uv[3] = Vector2.zero*0.5f+Vector2.up*0+offset;
        uv[2] = Vector2.right*0.5f+Vector2.up*0+offset;
        uv[0] = Vector2.zero*0.5f+Vector2.up*0.5f+offset;
        uv[1] = Vector2.right*0.5f+Vector2.up*0.5f+offset;
        MF.mesh.uv = uv;
    }
}
