/*
 * Builds a flat mesh of sixteen vertices in a four-by-four grid, cut into nine quads, so a framed
 * panel can be stretched while its corner cells keep a fixed size. Build allocates the arrays and
 * creates the mesh once. It then fills positions through UpdateSize and texture coordinates
 * through UpdateUVs before setting the triangles. Both update methods write into the arrays and
 * the mesh that Build creates, so Build must run first; Awake and every editor gizmo pass call it.
 */
using UnityEngine;

[AddComponentMenu("Scripts/GUI/FastGUITextureC")] [RequireComponent(typeof(MeshRenderer))] [RequireComponent(typeof(MeshFilter))]
public class BorderedGUI : MonoBehaviour {

	/// <summary>
	/// Frame thickness in mesh units; the inner grid lines sit this far in from each edge whatever
	/// Wymiary is.
	/// </summary>
	public Vector2 BorderWidth;
	public Vector2 UvStart = Vector2.zero;
	public Vector2 UvWidth = Vector2.zero;
	/// <summary>
	/// Frame thickness in texture coordinates, measured inward from UvStart and from UvStart plus
	/// UvWidth; with UvStart.x 0.2, UvWidth.x 0.5 and 0.05 here the columns fall at U 0.2, 0.25,
	/// 0.65 and 0.7.
	/// </summary>
	public Vector2 BorderWidthUV;
	
	[HideInInspector] public Vector2 Pozycja = Vector2.zero;
	/// <summary>
	/// Full width and height of the panel; with Wymiary.x 100 and BorderWidth.x 10 the four columns
	/// fall at x 0, 10, 90 and 100.
	/// </summary>
	public Vector2 Wymiary = Vector2.zero;
	public eZaczepienie Zaczepienie;

	private Vector3[] newVertices;
	private Vector3[] newNormals;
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
		newVertices = new Vector3[16];
		newNormals = new Vector3[16];
		newUVs = new Vector2[16];
		newTriangles = new int[ 6 * 9 ];

		// Vertex i sits at row i / 4, column i % 4; the quad whose top-left corner is i uses
		// triangles (i, i+5, i+1) and (i, i+4, i+5), and these three lines make the first row of
		// quads.
		newTriangles[ 0] = +0; newTriangles[ 1] = +5; newTriangles[ 2] = +1; newTriangles[ 3] = +0; newTriangles[ 4] = +4; newTriangles[ 5] = +5;
		newTriangles[ 6] = +1; newTriangles[ 7] = +6; newTriangles[ 8] = +2; newTriangles[ 9] = +1; newTriangles[10] = +5; newTriangles[11] = +6;
		newTriangles[12] = +2; newTriangles[13] = +7; newTriangles[14] = +3; newTriangles[15] = +2; newTriangles[16] = +6; newTriangles[17] = +7;

		newTriangles[18] = +4; newTriangles[19] = +9; newTriangles[20] = +5; newTriangles[21] = +4; newTriangles[22] = +8; newTriangles[23] = +9;
		newTriangles[24] = +5; newTriangles[25] = +10; newTriangles[26] = +6; newTriangles[27] = +5; newTriangles[28] = +9; newTriangles[29] = +10;
		newTriangles[30] = +6; newTriangles[31] = +11; newTriangles[32] = +7; newTriangles[33] = +6; newTriangles[34] = +10; newTriangles[35] = +11;

		newTriangles[36] = +8; newTriangles[37] = +13; newTriangles[38] = +9; newTriangles[39] = +8; newTriangles[40] = +12; newTriangles[41] = +13;
		newTriangles[42] = +9; newTriangles[43] = +14; newTriangles[44] = +10; newTriangles[45] = +9; newTriangles[46] = +13; newTriangles[47] = +14;
		newTriangles[48] = +10; newTriangles[49] = +15; newTriangles[50] = +11; newTriangles[51] = +10; newTriangles[52] = +14; newTriangles[53] = +15;

		if ( !mesh )
		{
			mesh = new Mesh();
			var filter = GetComponent( typeof(MeshFilter) ) as MeshFilter;
			filter.mesh = mesh;
		}
	
		// Clearing and then assigning sixteen vertices before SetTriangles keeps every index in
		// range; the vertices are still all zero here until UpdateSize fills them.
		mesh.Clear();
	
		mesh.vertices = newVertices;
		mesh.normals = newNormals;
		UpdateSize();
		UpdateUVs();
	
		mesh.subMeshCount = 1;
		mesh.SetTriangles( newTriangles, 0 );
		mesh.RecalculateBounds();
	}
	
	public void UpdateUVs()
	{
		// V is one minus the value, so UvStart.y counts down from the top of the texture; with
		// UvStart.y 0.1 and UvWidth.y 0.3 the rows run from V 0.9 down to 0.6.
		float Y = 1f - UvStart.y;

		newUVs[0] = new Vector2( UvStart.x, Y );
		newUVs[1] = new Vector2( UvStart.x + BorderWidthUV.x, Y );
		newUVs[2] = new Vector2( UvStart.x + UvWidth.x - BorderWidthUV.x, Y );
		newUVs[3] = new Vector2( UvStart.x + UvWidth.x, Y );
		Y = 1f - UvStart.y - BorderWidthUV.y;
		newUVs[4] = new Vector2( UvStart.x, Y );
		newUVs[5] = new Vector2( UvStart.x + BorderWidthUV.x, Y );
		newUVs[6] = new Vector2( UvStart.x + UvWidth.x - BorderWidthUV.x, Y );
		newUVs[7] = new Vector2( UvStart.x + UvWidth.x, Y );
		Y = 1f - UvStart.y - UvWidth.y + BorderWidthUV.y;
		newUVs[8] = new Vector2( UvStart.x, Y );
		newUVs[9] = new Vector2( UvStart.x + BorderWidthUV.x, Y );
		newUVs[10] = new Vector2( UvStart.x + UvWidth.x - BorderWidthUV.x, Y );
		newUVs[11] = new Vector2( UvStart.x + UvWidth.x, Y );
		Y = 1f - UvStart.y - UvWidth.y;
		newUVs[12] = new Vector2( UvStart.x, Y );
		newUVs[13] = new Vector2( UvStart.x + BorderWidthUV.x, Y );
		newUVs[14] = new Vector2( UvStart.x + UvWidth.x - BorderWidthUV.x, Y );
		newUVs[15] = new Vector2( UvStart.x + UvWidth.x, Y );

		mesh.uv = newUVs;
	}
	
	public void UpdateSize()
	{
		float Y = 0;

		newVertices[0] = new Vector3( 0, Y, 0 );
		newVertices[1] = new Vector3( BorderWidth.x, Y, 0 );
		newVertices[2] = new Vector3( Wymiary.x - BorderWidth.x, Y, 0 );
		newVertices[3] = new Vector3( Wymiary.x, Y, 0 );
		Y = BorderWidth.y;
		
		newVertices[4] = new Vector3( 0, Y, 0 );
		newVertices[5] = new Vector3( BorderWidth.x, Y, 0 );
		newVertices[6] = new Vector3( Wymiary.x - BorderWidth.x, Y, 0 );
		newVertices[7] = new Vector3( Wymiary.x, Y, 0 );
		Y = Wymiary.y - BorderWidth.y;
		
		newVertices[8] = new Vector3( 0, Y, 0 );
		newVertices[9] = new Vector3( BorderWidth.x, Y, 0 );
		newVertices[10] = new Vector3( Wymiary.x - BorderWidth.x, Y, 0 );
		newVertices[11] = new Vector3( Wymiary.x, Y, 0 );
		Y = Wymiary.y;
		
		newVertices[12] = new Vector3( 0, Y, 0 );
		newVertices[13] = new Vector3( BorderWidth.x, Y, 0 );
		newVertices[14] = new Vector3( Wymiary.x - BorderWidth.x, Y, 0 );
		newVertices[15] = new Vector3( Wymiary.x, Y, 0 );

		// Shifts the whole grid so Pozycja marks the point chosen by Zaczepienie; LewyGorny
		// matches no case and leaves it as is. Pozycja (100, 50), Wymiary (40, 20) and Center give
		// pos (80, 40) and a panel from x 80 to 120, y 40 to 60.
		Vector2 pos = Pozycja;
		switch ( Zaczepienie )
		{
			case eZaczepienie.Center:
				pos.x -= Wymiary.x / 2f;
				pos.y -= Wymiary.y / 2f;
			break;
			case eZaczepienie.PrawyGorny:
				pos.x -= Wymiary.x;
			break;
			case eZaczepienie.LewyDolny:
				pos.y -= Wymiary.y;
			break;
			case eZaczepienie.PrawyDolny:
				pos.x -= Wymiary.x;
				pos.y -= Wymiary.y;
			break;
		}
		for ( int i = 0; i != 16; ++i )
		{
			newVertices[i].x += pos.x;
			newVertices[i].y += pos.y;
		}

		mesh.vertices = newVertices;
	}
	
	/// <summary>
	/// Rebuilding on every gizmo pass makes field edits show in the editor without entering play
	/// mode.
	/// </summary>
	void OnDrawGizmos()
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
