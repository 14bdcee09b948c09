/*
 * Restricts a camera to a normalized sub-rectangle of the screen without squashing the image.
 * Before each render, the viewport is set to the rect and the full-screen projection is rescaled
 * and shifted. The scene keeps its full-screen layout, and only the part inside the rect is drawn.
 */
using UnityEngine;

public class Scissor : MonoBehaviour {

	public Rect scissorRect = new Rect (0, 0, 1, 1);

	public static void SetScissorRect (Camera cam, Rect r) {
		// Clips the rect to 0..1; for example, x = -0.2 with width 0.5 becomes x = 0 with width
		// 0.3.
		if (r.x < 0) {
			r.width += r.x;
			r.x = 0;
		}
		if (r.y < 0) {
			r.height += r.y;
			r.y = 0;
		}
		r.width = Mathf.Min (1 - r.x, r.width);
		r.height = Mathf.Min (1 - r.y, r.height);
		// The full-screen projection is captured first, so m1 does not depend on the previous
		// frame's rect.
		cam.rect = new Rect (0, 0, 1, 1);
		cam.ResetProjectionMatrix ();

		Matrix4x4 m1 = cam.projectionMatrix;		
		cam.rect = r;
		Matrix4x4 m3 = Matrix4x4.TRS (new Vector3 (1 / r.width - 1, 1 / r.height - 1, 0), Quaternion.identity, new Vector3 (1 / r.width, 1 / r.height, 1));
		Matrix4x4 m4 = Matrix4x4.TRS (new Vector3 (-r.x * 2 / r.width, -r.y * 2 / r.height, 0), Quaternion.identity, Vector3.one);

		// For the right half (x 0.5, width 0.5), clip x maps to 2x + 1 - 2 = 2x - 1, so
		// full-screen x 0 lands on the viewport's left edge.
		cam.projectionMatrix = m4 * m3 * m1;
	}

	void OnPreRender () {
		SetScissorRect (GetComponent<Camera> (), scissorRect);
	}

	void FixedUpdate()
    {

    }
	
}
