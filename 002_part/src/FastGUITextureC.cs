/*
 * Draws one textured quad whose size, position, texture window and alpha can each change after
 * Build has made the mesh. Build allocates four vertices, two triangles and white colours. It then
 * calls UpdateColors, UpdateSize and UpdateUVs, which all write into the mesh Build created.
 * SetStartUV lets another script move just the texture window.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))] [RequireComponent(typeof(MeshRenderer))]
public class FastGUITextureC : MonoBehaviour {

	public Vector2 UvStart = Vector2.zero;
	public Vector2 UvWidth = Vector2.zero;
	
	public Vector2 Pozycja = Vector2.zero;
	public Vector2 Wymiary = Vector2.zero;
	public eZaczepienie Zaczepienie;

	private Vector3[] newVertices;
	private Vector3[] newNormals;
	private Color[] newColors;
	private int[] newTriangles;
	private Vector2[] newUVs;
	private Mesh mesh;
	private float org_pos;
	
	
	void Awake ()
	{
		Build();
	}
	
	public void Build()
	{
		newVertices = new Vector3[4];
		newNormals = new Vector3[4];
		newUVs = new Vector2[4];
		newTriangles = new int[3 * 2];
		newColors = new Color[4];
		
		newColors[0] = new Color(1f, 1f, 1f, 1f);
		newColors[1] = new Color(1f, 1f, 1f, 1f);
		newColors[2] = new Color(1f, 1f, 1f, 1f);
		newColors[3] = new Color(1f, 1f, 1f, 1f);

		// Vertices run top-left, top-right, bottom-right, bottom-left, so the quad is split along
		// the diagonal from vertex 1 to vertex 3.
		newTriangles[0] = 0;
		newTriangles[1] = 1;
		newTriangles[2] = 3;
		newTriangles[3] = 1;
		newTriangles[4] = 2;
		newTriangles[5] = 3;

		if ( !mesh )
		{
			mesh = new Mesh();
			var filter = GetComponent( typeof(MeshFilter) ) as MeshFilter;
			filter.mesh = mesh;
		}
	
		mesh.Clear();
	
		mesh.vertices = newVertices;
		mesh.normals = newNormals;
		UpdateColors(1f);
		UpdateSize();
		UpdateUVs();
	
		mesh.subMeshCount = 1;
		mesh.SetTriangles( newTriangles, 0 );
		mesh.RecalculateBounds();
	}
	
	public void SetStartUV(Vector2 startUV)
	{
		UvStart = startUV;
		UpdateUVs();
	}
	
	public void UpdateUVs()
	{
		// V is one minus the value, so UvStart counts from the top-left of the texture, matching
		// vertex 0 at the top-left.
		newUVs[0] = new Vector2( UvStart.x, 1f - UvStart.y);
		newUVs[1] = new Vector2( UvStart.x + UvWidth.x, 1f - UvStart.y );
		newUVs[2] = new Vector2( UvStart.x + UvWidth.x, 1f - UvStart.y - UvWidth.y );
		newUVs[3] = new Vector2( UvStart.x, 1f - UvStart.y - UvWidth.y );

		mesh.uv = newUVs;
	}
	
	/// <summary>
	/// Only the alpha of the white vertex colours changes; their colour channels stay at 1.
	/// </summary>
	public void UpdateColors(float alpha)
	{
		newColors[0].a = alpha;
		newColors[1].a = alpha;
		newColors[2].a = alpha;
		newColors[3].a = alpha;

		mesh.colors = newColors;
	}
	
	public void UpdateSize()
	{
		// The quad grows down from its origin along negative y, so Center adds half the height:
		// Pozycja (0, 0) with Wymiary (10, 4) gives pos (-5, 2) and a quad from x -5 to 5, y 2 to
		// -2.
		newVertices[0] = new Vector3( 0, 0, 0 );
		newVertices[1] = new Vector3( Wymiary.x, 0, 0 );
		newVertices[2] = new Vector3( Wymiary.x, -Wymiary.y, 0 );
		newVertices[3] = new Vector3( 0, -Wymiary.y, 0 );

		Vector2 pos = Pozycja;
		switch ( Zaczepienie )
		{
			case eZaczepienie.Center:
				pos.x -= Wymiary.x / 2f;
				pos.y += Wymiary.y / 2f;
			break;
			case eZaczepienie.PrawyGorny:
				pos.x -= Wymiary.x;
			break;
			case eZaczepienie.LewyDolny:
				pos.y += Wymiary.y;
			break;
			case eZaczepienie.PrawyDolny:
				pos.x -= Wymiary.x;
				pos.y += Wymiary.y;
			break;
		}
		newVertices[0].x += pos.x; newVertices[0].y += pos.y;
		newVertices[1].x += pos.x; newVertices[1].y += pos.y;
		newVertices[2].x += pos.x; newVertices[2].y += pos.y;
		newVertices[3].x += pos.x; newVertices[3].y += pos.y;
		mesh.vertices = newVertices;
	}
	
	void OnDrawGizmosSelected()
	{
		Build();
	}
	
	public enum eZaczepienie
	{
		LewyGorny,
		PrawyGorny,
		LewyDolny,
		PrawyDolny,
		Center
	}
}
