/*
 * Puts a unit quad on its MeshFilter and shows one quarter of a 2x2 texture atlas, chosen through
 * Change. The quad and atlas layout are the same as in button_mesh_swaper_static, but id is
 * private. In play mode the UVs change only when Change is called with a new value. In the editor,
 * Update rebuilds the quad if needed and reapplies id every frame.
 */
using UnityEngine;

[ExecuteInEditMode]
public class button_mesh_swapper : MonoBehaviour {

    /// <summary>
    /// Starts at -1, which maps to the bottom-left quarter. No UVs are set until Change runs.
    /// </summary>
    int id=-1;

    MeshFilter MF;
    Mesh mesh;

    /// <summary>
    /// Builds a 1 by 1 quad centred on the origin only while MF is unset. Corners go top-left,
    /// top-right, bottom-right, bottom-left, with triangles 0-1-2 and 2-3-0 and normals facing +Z.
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

    void Start() {
        Setup();
    }

    public void Change(int value) {
        Setup();
        // In play mode, repeating the current value returns early and skips building a new UV
        // array. In the editor it always rewrites, which Update depends on.
        if(Application.isPlaying && id == value) return;
        id = value;
        Vector2[] uv = new Vector2[4];
        Vector2 offset;
        // id 0 picks the top-left quarter (0,0.5), id 1 the top-right (0.5,0.5), and any other
        // value, including -1, the bottom-left (0,0).
        if(id == 0) {
            offset = Vector2.up*0.5f;
        } else 
            if(id == 1){
                offset = Vector2.one*0.5f;
        } else{
            offset = Vector2.zero*0.5f;
        };
        // The UVs follow the vertex order: for id 0, uv[0] is (0,1) and uv[2] is (0.5,0.5).
        uv[3] = Vector2.zero*0.5f+Vector2.up*0+offset;
        uv[2] = Vector2.right*0.5f+Vector2.up*0+offset;
        uv[0] = Vector2.zero*0.5f+Vector2.up*0.5f+offset;
        uv[1] = Vector2.right*0.5f+Vector2.up*0.5f+offset;
        MF.mesh.uv = uv;
    }

    void Update() {
        // Only in the editor: it keeps the quad built and its UVs applied without entering play
        // mode.
        if(!Application.isPlaying) {
            Start();
            Change(id);
        }
    }
}
