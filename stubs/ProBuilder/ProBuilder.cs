/*
 * Stand-in for the ProBuilder mesh plug-in (ProBuilder2.Common), with only what the scripts call:
 * a generated plane of quad faces, each keeping its material and colour. Uploading the mesh to
 * the renderer (ToMesh, Refresh, RefreshColors) has nothing to do here.
 */
using UnityEngine;

namespace ProBuilder2.Common
{
    public enum Axis
    {
        Up
    }

    public class pb_Face
    {
        /// <summary>The indices of the face's corners in pb_Object.vertices.</summary>
        public int[] distinctIndices;
        public Material material;
        public Color color = Color.white;
    }

    public class pb_Object : MonoBehaviour
    {
        public Vector3[] vertices;
        public pb_Face[] faces;

        public void SetFaceMaterial(pb_Face[] faces, Material material)
        {
            foreach (pb_Face face in faces)
            {
                face.material = material;
            }
        }

        public void SetFaceColor(pb_Face face, Color color) => face.color = color;
        public void ToMesh() { }
        public void Refresh() { }
        public void RefreshColors() { }
    }

    public static class pb_Constant
    {
        public static readonly Material DefaultMaterial = new Material();
    }

    public static class pb_ShapeGenerator
    {
        /// <summary>
        /// A new object holding a width by height plane centred on its origin, facing up, cut into
        /// (widthCuts + 1) by (heightCuts + 1) quad faces.
        /// </summary>
        public static pb_Object PlaneGenerator(float width, float height, int widthCuts, int heightCuts, Axis axis, bool smooth)
        {
            int columns = widthCuts + 1, rows = heightCuts + 1;
            Vector3[] vertices = new Vector3[(columns + 1) * (rows + 1)];
            for (int r = 0; r <= rows; r++)
            {
                for (int c = 0; c <= columns; c++)
                {
                    vertices[r * (columns + 1) + c] = new Vector3(width * c / columns - width / 2, 0, height * r / rows - height / 2);
                }
            }
            pb_Face[] faces = new pb_Face[columns * rows];
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < columns; c++)
                {
                    int corner = r * (columns + 1) + c;
                    faces[r * columns + c] = new pb_Face { distinctIndices = new[] { corner, corner + 1, corner + columns + 2, corner + columns + 1 } };
                }
            }
            pb_Object plane = new GameObject("Plane").AddComponent<pb_Object>();
            plane.vertices = vertices;
            plane.faces = faces;
            return plane;
        }
    }
}
