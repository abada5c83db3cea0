/*
 * Builds a smooth curve through this object's child positions, taken in child order, and samples
 * it with a 0-1 parameter. Init records each position and the straight length of the segment that
 * follows it, and BuildSpline gives every node a tangent. GetPosition maps the parameter to a
 * distance along the summed segment lengths and evaluates one cubic Hermite segment through
 * GetPositionOnCubic. OnDrawGizmos draws the curve, and Generate lays a strip of quads along it
 * whose UVs switch between a line region and a dot region.
 */
using UnityEngine;

/// <summary>
/// distance is the straight length from this node to the next one, so the last node keeps 0.
/// </summary>
public class RNSData
{
    public Vector3 position;
    public Vector3 velocity;
    public float distance;
};


[AddComponentMenu("Util/RNS")]
public class RNS : MonoBehaviour
{
    public enum DrawColor
    {
        WHITE,
        BLACK,
        RED,
        GREEN,
        BLUE,
        CYAN,
        MAGENTA,
        YELLOW,
        GOLD
    };

    float m_fTestPosition;

    public float _PathSpeed = 5;
    RNSData[] m_Nodes = new RNSData[0];

    public DrawColor m_drawColor;

    public int pathID;

    float maxDistance;
    int nodeCount;
    Matrix4x4 hermite;

    public float MaxDistance
    {
        get
        {
            return maxDistance;
        }
    }

    void Awake()
    {
        Init();
    }

    //입력 벡터로 에르미트 곡선 위의 점을 구함
    Vector3 GetPositionOnCubic(Vector3 startPos, Vector3 startVel, Vector3 endPos, Vector3 endVel, float time)
    {

        // Rows are P0, P1, T0, T1, and the basis product turns them into coefficient rows for t^3,
        // t^2, t and 1. At time 0 only basis row (1,0,0,0) counts, giving startPos. At time 1 the
        // basis rows sum to (0,1,0,0), giving endPos.
        Matrix4x4 geometry;
        geometry = new Matrix4x4();
        geometry.SetRow(0, startPos);
        geometry.SetRow(1, endPos);
        geometry.SetRow(2, startVel);
        geometry.SetRow(3, endVel);
        geometry = hermite * geometry;

        Vector4 timeVector = new Vector4(time * time * time, time * time, time, 1);

        // H(s) = a0 + a1s + a2s^2 + a3s^3 이므로..
        // geomemtry는 a0 ~ a3 - > 4차원, T는 1시간, t^2, t^3을 순서대로 쌓아놓음
        // 변환 행렬 결과는 geomeory(T x H)H^(T)	* T^(T)

        return geometry.transpose * timeVector;
    }

    void Init()
    {
        // * http://en.wikipedia.org/wiki/Hermite_curve 
        // 4*4 채우기
        hermite.SetRow(0, new Vector4(2f, -2f, 1f, 1f));
        hermite.SetRow(1, new Vector4(-3f, 3f, -2f, -1f));
        hermite.SetRow(2, new Vector4(0f, 0f, 1f, 0f));
        hermite.SetRow(3, new Vector4(1f, 0f, 0f, 0f));
		
		

        // Points Over Time
        m_Nodes = new RNSData[transform.childCount];

        // Init reruns from OnDrawGizmos and Generate, so the nodes are rebuilt from the current
        // children each time; with fewer than two children no tangents are built.
        nodeCount = 0;
        for (int i = 0; i < transform.GetChildCount(); i++)
        {
            Transform child = transform.GetChild(i);

            AddNode(child.position);
        }

        if (nodeCount > 1)
            BuildSpline();
    }

    //점을 추가하는
    void AddNode(Vector3 pos)
    {
        // Each new position closes the previous node's segment: children at (0,0,0), (3,4,0) and
        // (3,10,0) give distances 5, 6 and 0 and a maxDistance of 11.
        RNSData node = new RNSData();

        if (nodeCount == 0)
            maxDistance = 0;
        else
        {
            m_Nodes[nodeCount - 1].distance = (m_Nodes[nodeCount - 1].position - pos).magnitude;
            maxDistance += m_Nodes[nodeCount - 1].distance;
        }

        node.position = pos;
        m_Nodes[nodeCount] = node;

        nodeCount++;

    }

    //최대 거리 , 점 거리, 기울기를 저장해
    void BuildSpline()
    {
        {

            Vector3 a, b;

            int i;

            // Each interior tangent is the unit vector toward the next node minus the unit vector
            // toward the previous one, normalized, so it bisects the turn; on a straight run
            // (1,0,0) minus (-1,0,0) gives (1,0,0). With only two nodes this loop does not run.
            for (i = 1; i < nodeCount - 1; i++)
            {
                //다음 목표
                a = m_Nodes[i + 1].position - m_Nodes[i].position;
                //이전 목표
                b = m_Nodes[i - 1].position - m_Nodes[i].position;

                a.Normalize();
                b.Normalize();

                m_Nodes[i].velocity = a - b;
                m_Nodes[i].velocity.Normalize();
            }
        }

        // Start must be set before end, because with two nodes GetEndVelocity reads node 0's
        // velocity.
        m_Nodes[0].velocity = GetStartVelocity(0);
        m_Nodes[nodeCount - 1].velocity = GetEndVelocity(nodeCount - 1);

    }


    public Vector3 GetPosition(float time)
    {
        if (time >= 1.0f)
        {
            print(m_Nodes[m_Nodes.Length - 1].position.ToString());
            return m_Nodes[m_Nodes.Length - 1].position;
        }
        if (time <= 0.0f)
        {
            print(m_Nodes[0].position.ToString());
            return m_Nodes[0].position;
        }

        // The parameter is spread over chord lengths, not curve length. With distances 5 and 6,
        // time 0.5 gives 5.5; the loop passes segment 0 and stops in segment 1 with t = 0.5 / 6,
        // about 0.083.
        float fCurDistance = time * maxDistance;
        float nAccumDistance = 0.0f;
        int nNodeNumber = 0;

        //결과로 fCurDistance 구간에 해당하는 Number가 남게 되
        while (nAccumDistance + m_Nodes[nNodeNumber].distance < fCurDistance && nNodeNumber < m_Nodes.Length)
        {
            nAccumDistance += m_Nodes[nNodeNumber].distance;
            nNodeNumber++;
        }
        // Keeps nNodeNumber + 1 a valid index when the walk reaches the last node.
        if (nNodeNumber >= m_Nodes.Length - 1) nNodeNumber = m_Nodes.Length - 2;

        float t = fCurDistance - nAccumDistance;

        t /= m_Nodes[nNodeNumber].distance;

        // "t" now has 0-1 value on "m_Nodes[nNodeNumber]"

        //원하는 값에 해당하는 point에 따른 값을 지정함
        Vector3 v1 = m_Nodes[nNodeNumber].velocity * m_Nodes[nNodeNumber].distance;
        Vector3 v2 = m_Nodes[nNodeNumber + 1].velocity * m_Nodes[nNodeNumber].distance;

        return GetPositionOnCubic(m_Nodes[nNodeNumber].position, v1, m_Nodes[nNodeNumber + 1].position, v2, t);

    }



    /// <summary>
    /// End tangent is half of (3 times the unit chord direction minus the neighbour's tangent).
    /// With two nodes the neighbour is still zero, so start becomes 1.5 times dir and the end
    /// tangent (3 - 1.5) / 2 = 0.75 times dir.
    /// </summary>
    Vector3 GetStartVelocity(int index)
    {
        Vector3 temp = 3f * (m_Nodes[index + 1].position - m_Nodes[index].position) / m_Nodes[index].distance;

        return (temp - m_Nodes[index + 1].velocity) * 0.5f;

    }

    Vector3 GetEndVelocity(int index)
    {
        Vector3 temp = 3f * (m_Nodes[index].position - m_Nodes[index - 1].position) / m_Nodes[index - 1].distance;

        return (temp - m_Nodes[index - 1].velocity) * 0.5f;

    }

    void OnDrawGizmos()
    {
        // Rebuilding on every draw makes the gizmo follow children moved in the editor.
        Init();

        switch (m_drawColor)
        {
            case DrawColor.WHITE: Gizmos.color = Color.white; break;
            case DrawColor.BLACK: Gizmos.color = Color.black; break;
            case DrawColor.RED: Gizmos.color = Color.red; break;
            case DrawColor.GREEN: Gizmos.color = Color.green; break;
            case DrawColor.BLUE: Gizmos.color = Color.blue; break;
            case DrawColor.CYAN: Gizmos.color = Color.cyan; break;
            case DrawColor.MAGENTA: Gizmos.color = Color.magenta; break;
            case DrawColor.YELLOW: Gizmos.color = Color.yellow; break;
            case DrawColor.GOLD: Gizmos.color = new Color(1f, 0.84f, 0f); break;
        }

        Vector3 p, p2;
        float t = 0f;

        if (nodeCount > 1)
        {
            p = GetPosition(t);
            t += 0.0001f;

            while (t < 1f)
            {
                p2 = GetPosition(t);
                Gizmos.DrawLine(p, p2);
                t += 0.01f;

                p = p2;
            }
            // Draw start point
            Gizmos.DrawWireSphere(m_Nodes[0].position, 3.0f);
        }
    }


    public Mesh Generate(float fWidth, float fLenght, int nDotsAfter, Rect rLineUV, Rect rDotUV)
    {
        Init();

        //노드점이 2개 이하면 길을 만들지 않음
        if (m_Nodes.Length < 2) return null;


        // One quad per fLenght of chord length, rounded down: a maxDistance of 11 and an fLenght
        // of 2 give 5 quads, 20 vertices and a step of 0.2.
        int nSizeOfDots = (int)(maxDistance / fLenght);

        int nVerticesCount = nSizeOfDots * 4;     //vertices of quad
        int nIndicesCount = nVerticesCount * 6;     //indices of quad

        Vector3[] vertices = new Vector3[nVerticesCount];
        Vector2[] uvs = new Vector2[nVerticesCount];
        int[] indices = new int[nIndicesCount];


        Vector3[] quad = new Vector3[2];

        //실제 경로의 시작 위치를 통해 설정함
        quad[0] = new Vector3(-fWidth / 2, 0, 0);
        quad[1] = new Vector3(fWidth / 2, 0, 0);

        Vector2[] lineUV = new Vector2[4];
        lineUV[0].x = rLineUV.xMin; lineUV[0].y = rLineUV.yMin;	// LT
        lineUV[1].x = rLineUV.xMax; lineUV[1].y = rLineUV.yMin;	// RT
        lineUV[2].x = rLineUV.xMin; lineUV[2].y = rLineUV.yMax;	// LB
        lineUV[3].x = rLineUV.xMax; lineUV[3].y = rLineUV.yMax;	// RB

        Vector2[] dotUV = new Vector2[4];
        dotUV[0].x = rDotUV.xMin; dotUV[0].y = rDotUV.yMin;	// LT
        dotUV[1].x = rDotUV.xMax; dotUV[1].y = rDotUV.yMin;	// RT
        dotUV[2].x = rDotUV.xMin; dotUV[2].y = rDotUV.yMax;	// LB
        dotUV[3].x = rDotUV.xMax; dotUV[3].y = rDotUV.yMax;	// RB

        Vector3 prev, current, t, v;
        Quaternion q;


        float currentOffset = 0;
        float step = 1.0f / nSizeOfDots;
        int nCurrentVertex = 0;
        int nCurrentIndex = 0;


        //start
        prev = GetPosition(0.0f) - transform.position;
        // Positions are relative to transform.position, and the offset starts one step in so the
        // first quad spans 0 to step.
        currentOffset += step;

        for (int i = 0; i < nSizeOfDots; ++i)
        {
            // Repeated float additions can overshoot 1 on the last quad, so the clamp keeps it at
            // the path end.
            if (currentOffset > 1.0f) currentOffset = 1.0f;
            //처음에 경로를 진행하는 대로 만들어옴
            current = GetPosition(currentOffset) - transform.position;

            //진행하는 방향의 수직?을 얻음
            v = current;
            v -= prev;
            // Vector3.Angle is unsigned, so the sign of the cross product's y picks the turn
            // direction; q turns the x-axis edge offsets about up so the strip sits across the
            // segment.
            if (Vector3.Cross(v, Vector3.forward).y > 0)
                q = Quaternion.AngleAxis(-Vector3.Angle(v, Vector3.forward), Vector3.up);
            else
                q = Quaternion.AngleAxis(Vector3.Angle(v, Vector3.forward), Vector3.up);

            // First pair of points
            //저쟝된 왼쪽 오른쪽 벡터에 원래 경로를 대입시켜서 변경함
            if (i == 0)
            {
                vertices[0] = q * quad[0] + prev;
                vertices[1] = q * quad[1] + prev;
            }

            //만약 시작 노드가 아니라면 이전 노드를 받아옴
            else
            {
                // Later quads copy the previous quad's far edge as their near edge, so
                // neighbouring quads meet while keeping separate vertices and UVs.
                vertices[nCurrentVertex] = vertices[nCurrentVertex - 2];
                vertices[nCurrentVertex + 1] = vertices[nCurrentVertex - 1];
            }
            nCurrentVertex += 2;

            for (int j = 0; j < quad.Length; ++j)
            {
                t = q * quad[j] + current;
                vertices[nCurrentVertex] = t;
                ++nCurrentVertex;
            }

            //RT LT LB RB
            Vector2[] curUVs = (nDotsAfter == 0 || (i % nDotsAfter) != 0) ? lineUV : dotUV;
            // Every nDotsAfter-th quad, starting with the first, takes dot UVs: with 3, quads 0, 3
            // and 6 do, and 0 gives every quad line UVs.
            for (int j = 0; j < 4; j++)
                uvs[(nCurrentVertex - 4) + j] = curUVs[j];

            // Triangle indices

            //nCurrentVertex-1 RT ..=3
            //nCurrentVertex-2 LT...=2

            indices[nCurrentIndex++] = (nCurrentVertex - 4); //0 1 2 3....
            // Two triangles per quad, (0,3,1) and (2,3,0), relative to the quad's first vertex.
            indices[nCurrentIndex++] = (nCurrentVertex - 1);//3
            indices[nCurrentIndex++] = (nCurrentVertex - 3);//1
            indices[nCurrentIndex++] = (nCurrentVertex - 2);//2
            indices[nCurrentIndex++] = (nCurrentVertex - 1);//3
            indices[nCurrentIndex++] = (nCurrentVertex - 4);//0

            prev = current;
            currentOffset += step;
        }

        Mesh newMesh = new Mesh();

        newMesh.Clear();

        newMesh.vertices = vertices;
        newMesh.uv = uvs;

        newMesh.subMeshCount = 1;
        newMesh.SetTriangles(indices, 0);

        newMesh.Optimize();

        return newMesh;
    }

    public Mesh Generate(float fWidth, float fLenght, int nDotsAfter)
    {
        // The line uses the lower half of the texture in v and the dot uses the upper half.
        Rect lineRect = new Rect(0, 0, 1, 1.0f * (1.0f / 2.0f));
        Rect dotRect = new Rect(0, 0.5f, 1, 1.0f * (1.0f / 2.0f));

        return Generate(fWidth, fLenght, nDotsAfter, lineRect, dotRect);
    }

    void Start()
    {

    }

    void Update()
    {
    }
}
