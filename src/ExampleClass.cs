/*
 * After the camera renders, draws a red screen-space line from a point fixed by the space bar to
 * the current mouse position.
 */
using UnityEngine;

public class ExampleClass : MonoBehaviour
{
    public Material mat;
    private Vector3 startVertex;
    private Vector3 mousePos;

    void Update()
    {
        mousePos = Input.mousePosition;

        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Dividing by the screen size gives 0–1 coordinates to match GL.LoadOrtho; on a
            // 1920-wide screen, x 960 becomes 0.5.
            startVertex = new Vector3(mousePos.x / Screen.width, mousePos.y / Screen.height, 0);
        }
    }

    void OnPostRender()
    {
        if (!mat)
        {
            Debug.LogError("Please Assign a material on the inspector");
            return;
        }
        // Push and Pop keep the ortho matrix from leaking into later GL drawing.
        GL.PushMatrix();
        mat.SetPass(0);
        GL.LoadOrtho();
        GL.Begin(GL.LINES);
        GL.Color(Color.red);
        GL.Vertex(startVertex);
        GL.Vertex(new Vector3(mousePos.x / Screen.width, mousePos.y / Screen.height, 0));
        GL.End();
        GL.PopMatrix();
    }

    void Example()
    {
        startVertex = new Vector3(0, 0, 0);
    }
}
