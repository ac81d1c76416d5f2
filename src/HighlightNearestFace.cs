/*
 * Moves the attached object over a generated ProBuilder plane along a Perlin-noise path, and each
 * frame paints blue the plane face whose center is nearest to it. Start builds the plane and
 * places the camera once. Update then moves the object, resets the previously highlighted face to
 * white, scans every face and pushes the new colors with RefreshColors. The plane and the last
 * highlighted face are the only state shared between frames.
 */
using UnityEngine;
using ProBuilder2.Common;

public class HighlightNearestFace : MonoBehaviour 
{
	pb_Object target;							//	The ProBuilder mesh to be raycasted against
	pb_Face nearest = null;					//	The nearest face to `gameObject`

	public float travel = 50f, speed = .2f;		//	How much the perlin noise should travel, and the speed the source object travels.

	void Start()
	{
		//	generate a new plane mesh
		target = pb_ShapeGenerator.PlaneGenerator(travel, travel, 25, 25, Axis.Up, false);
		target.SetFaceMaterial(target.faces, pb_Constant.DefaultMaterial);
		// Shifting by half of travel lines the plane up with the 0 to travel range on x and z that
		// Update moves the object across.
		target.transform.position = new Vector3(travel * .5f, 0f, travel * .5f);
		target.ToMesh();
		target.Refresh();

		//	position the camera for a better view of the moving object
		Camera cam = Camera.main;
		cam.transform.position = new Vector3(25f, 40f, 0f);
		cam.transform.localRotation = Quaternion.Euler(new Vector3(65f, 0f, 0f));
	}

	void Update()
	{
		//	move the gameObject around using perlin noise to determine it's x,z position.
		float t = Time.time * speed;
		// PerlinNoise returns values near 0 to 1, so x and z stay near 0 to travel while height is
		// fixed at 2. The +1 offset samples a different point so z does not simply copy x.
		Vector3 newPosition = new Vector3(Mathf.PerlinNoise(t, t) * travel, 2f, Mathf.PerlinNoise(t + 1f, t + 1f) * travel);
		transform.position = newPosition;

		//	If there is no target, warn the user via console log.
		if(target == null)
		{
			Debug.LogWarning("Missing the ProBuilder Mesh target!");
			return;
		}

		//	Rather than using linear scale to transform the position, we'll be using the inverse matrix.
		Vector3 planePosition = target.transform.InverseTransformPoint(transform.position);

		//	Since the last face we intersected with is now no longer, set it back to white
		if(nearest != null)
			target.SetFaceColor(nearest, Color.white);

		//	check all faces to find the nearest to our gameObject
		int count = target.faces.Length;
		float currentDist = Mathf.Infinity;
		// An infinite starting distance lets any face win the first comparison. Because the test
		// is strict, the earlier face is kept on ties.
		nearest = target.faces[0];
		for(int i = 0; i < count; i++)
		{
			float dist = Vector3.Distance(planePosition, FaceCenter(target, target.faces[i]));
			if(dist < currentDist)
			{
				currentDist = dist;
				nearest = target.faces[i];
			}
		}

		// Color the new face blue
		target.SetFaceColor(nearest, Color.blue);

		//	Since we changed the color values, Refresh them.
		target.RefreshColors();
	}

	/**
	 *	Gets the center position of a face by averaging the vertex positions of a face.
	 */
	Vector3 FaceCenter(pb_Object pb, pb_Face face)
	{
		Vector3[] vertices = pb.vertices;
		Vector3 center = Vector3.zero;
		// Averages the positions listed in distinctIndices. For example, corners (0,0,0), (2,0,0),
		// (2,0,2) and (0,0,2) give (1,0,1).
		foreach(int i in face.distinctIndices)
		{
			center.x += vertices[i].x;
			center.y += vertices[i].y;
			center.z += vertices[i].z;
		}

		float len = face.distinctIndices.Length;
		center.x /= len;
		center.y /= len;
		center.z /= len;
		return center;
	}
}
