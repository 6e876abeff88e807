using UnityEngine;

/// <summary>
/// Line segment between two nodes. A type other than 0 makes it a grey reference edge that can
/// carry a direction arrow.
/// </summary>
public class Edge : MonoBehaviour {
    public Node startNode;
    public Node endNode;
    public Sprite ct;

    // Weight stands for the strength of the edge/path
    int weight;

    // For node direction, if we use edge to represents relationship between two nodes, possibility of Direction Enum type
    // would be : 
    //      Forward(from start to end)
    //      Backward(from end to start)
    //      0(no direction, two node are indirectly connected)
    int dir;

    // Type for standard edge, it get 0 value
    // However, in this project, I will use this property in order to setup reference path for the game
    int type;

    public GameObject edgeDirection;
    public GameObject edgeWeight;
    
    // Use this for initialization
    void Start () {
		
	}

    // Initialize an edge for the game
    // Let's say between Node x and y, we have an edge between them
    // So start node is X, while end node is Y
    public void Init(Node start, Node end, int t = 0, int w = 1, int d = 0) {
        startNode = start;
        endNode = end;
        weight = w;
        dir = d;       // Direction.Forward;   // forward is from start to end
        type = t;

        UpdateData();    // Setup game's data
    }

    // Setup game's data such as line drawing, color...
    // After setting up the game's data, we won't need to spend some time in runtime action
    void UpdateData()
    {
        // Graphically, reference graph, which is part of our puzzle, should be located at the bottom
        // Since it is reference, the distance by its z coordinate will be further from the camera.
        // The normal line will still stay at 0.2f
        float lineDepth = 0.2f;     // lineDepth measure the depth of the line from camera

        // Reference edges use z = 0.5, further from the camera, so traced lines at 0.2 draw on top
        // of them.
        if (type != 0)
        {
            lineDepth = 0.5f;
        }

        // According to the depth, we can map out node's position accordingly
        Vector3 start = new Vector3(startNode.transform.position.x, startNode.transform.position.y, lineDepth);
        Vector3 end = new Vector3(endNode.transform.position.x, endNode.transform.position.y, lineDepth);

        // Set up line drawing of the node
        transform.position = start;

        gameObject.AddComponent<LineRenderer>();
        var lr = gameObject.GetComponent<LineRenderer>();
        lr.material = new Material(Shader.Find("Sprites/Default"));

        lr.startColor = MyGameManager.instance.activeTheme.EdgeActiveColor;
        lr.endColor = MyGameManager.instance.activeTheme.EdgeActiveColor;

        lr.startWidth = 0.2f;
        lr.endWidth = 0.2f;
        lr.numCapVertices = 10;
        
        // Orders the endpoints by node position, which fixes the direction of a tiled texture no
        // matter which node was given as start.
        if (startNode.position > endNode.position)
        {
            lr.SetPosition(0, start);
            lr.SetPosition(1, end);
        }
        else
        {
            lr.SetPosition(1, start);
            lr.SetPosition(0, end);
        }

        UpdateWeight(weight);

        // Uses the same naming scheme as Board2: "RefEdge_i_j" or "Edge_i_j".
        gameObject.name = ((type == 0) ? string.Empty : "Ref") + "Edge_" + startNode.position + "_" + endNode.position;

        if (type != 0)
        {
            // Prefab GameObject of gray line with direction
            // If direction is 0, no extra info of prefab is needed.
            gameObject.GetComponent<LineRenderer>().startColor = MyGameManager.instance.activeTheme.EdgeBgColor;
            gameObject.GetComponent<LineRenderer>().endColor = MyGameManager.instance.activeTheme.EdgeBgColor;

            /////////////////DIRECTION UTILIZATION////////////////
            // Last section of line drawing, only important if the connection has a direction
            if (dir != 0)
            {
                GameObject direction = Instantiate(edgeDirection);
                direction.transform.parent = this.transform;
                // The arrow sits at the midpoint of the edge with z = 0. Its parent is the edge
                // object.
                Vector3 distance = Vector3.Lerp(startNode.transform.position, endNode.transform.position, 0.5f);
                direction.transform.position = new Vector3(distance.x, distance.y, 0);

                if (dir == (int)Direction.Forward)
                {
                    direction.GetComponent<EdgeDirection>().Init(startNode, endNode);
                }
                else if (dir == (int)Direction.Backward)
                {
                    direction.GetComponent<EdgeDirection>().Init(endNode, startNode);
                }

                direction.GetComponent<SpriteRenderer>().color = MyGameManager.instance.activeTheme.EdgeBgColor;
            
            }
        }
    }

    public void UpdateWeight(int w) 
    { 
        LineRenderer lr = gameObject.GetComponent<LineRenderer>(); 
        
        // A weight of 1 is drawn as a plain line. Any other weight tiles the ct sprite along the
        // line to show that the edge can be traced more than once.
        if (w == 1) 
        { 
            lr.material.mainTexture = null; // Empty texture 
        } 
        else 
        { 

            lr.material.mainTexture = ct.texture; 
            lr.textureMode = LineTextureMode.Tile;
        } 
    }
}
