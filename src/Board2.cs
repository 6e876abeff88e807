using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;

/// <summary>
/// Board controller that reads a level file, spawns the nodes and grey reference edges, and lets
/// the player trace edges by dragging. Right mouse button undoes a move and middle mouse button
/// resets the board.
/// </summary>
public class Board2 : MonoBehaviour
{
    public GameObject nodePrefab;

    // During Runtime - Game Data
    private GameObject activeLine;
    private int numNode;
    /// <summary>
    /// Adjacency matrix indexed by node position. A value above zero is how many more times that
    /// edge can still be traced in that direction.
    /// </summary>
    private int[,] edge;
    /// <summary>
    /// True where edge[i, j] belongs to a one-way edge, whose pass leaves the reverse entry alone.
    /// </summary>
    private bool[,] oneWay;
    private int boardWidth;
    private int boardHeight;
    private Node[] nodeList;
    private Vector3[] nodePos;
    private Node startNode;
    private Node activeNode;
    /// <summary>
    /// Passes still left to trace. It starts at the sum of the level's edge weights, and the level
    /// is won when it reaches zero.
    /// </summary>
    public int numEdges;

    /// <summary>
    /// Holds two entries per traced edge: the source pushed first, then the destination. UndoMove
    /// pops them in reverse order.
    /// </summary>
    private Stack<int> edgeStack;
    private Stack<GameObject> lineStack;

    readonly Color[] colorList = { Color.blue, Color.cyan, Color.green, Color.magenta, Color.yellow, Color.red };
    bool levelCompleted;

    // Start is called once before the game play or rendering
    void Start()
    {
        edgeStack = new Stack<int>();
        lineStack = new Stack<GameObject>();

        LoadLevel(1);

        SetupBoard();
        SetupCamera();

        DrawRefEdges();
    }

    // Set up game's camera
    void SetupCamera()
    {
        // Centres the camera on the grid of nodes. For example, a 5 by 7 board puts the camera at
        // (2, 3).
        Camera.main.transform.position = new Vector3((boardWidth - 1) / 2.0f, (boardHeight - 1) / 2.0f, -10);
        // Sets the orthographic half-height so that the board width plus one unit of margin on
        // each side fits the screen width. For a width of 4 at a 0.5 aspect ratio, the size is (6
        // / 0.5) / 2 = 6.
        Camera.main.orthographicSize = ((boardWidth + 2.0f) / ((float)Screen.width / Screen.height)) / 2.0f;
    }

    // For test - set up a default test case
    void SetupDummy()
    {
        // The test graph has five nodes, whatever the loaded level had.
        numNode = 5;
        nodeList = new Node[numNode];
        nodePos = new Vector3[numNode];
        edge = new int[numNode, numNode];
        oneWay = new bool[numNode, numNode];

        // Each record is "source,dest,weight". The edges are stored in both directions.
        string _data = "0,1,1|0,2,1|1,3,1|2,3,1|1,4,1|3,4,1";
        string[] _edgeList;
        _edgeList = _data.Split('|');

        numEdges = _edgeList.Length;
        for (int i = 0; i < _edgeList.Length; i++)
        {
            string[] _edges = _edgeList[i].Split(',');
            int source = int.Parse(_edges[0]);
            int dest = int.Parse(_edges[1]);
            int weight = int.Parse(_edges[2]);

            edge[source, dest] = weight;
            edge[dest, source] = weight;
        }

        nodePos[0] = new Vector3(-1f, -1f, 0);
        nodePos[1] = new Vector3(-1f, 0, 0);
        nodePos[2] = new Vector3(1f, -1f, 0);
        nodePos[3] = new Vector3(1f, 0, 0);
        nodePos[4] = new Vector3(0f, 1, 0);
    }

    // Draw all direct path from one node to another node (UPPER half portion)
    void DrawRefEdges()
    {
        for (int i = 0; i < numNode; i++)
        {
            for (int j = i + 1; j < numNode; j++)
            {
                // Only the upper triangle is scanned, so each pair is drawn once, whatever its
                // weight and whichever way it may be traced.
                if (edge[i, j] > 0 || edge[j, i] > 0)
                {
                    DrawLine(nodeList[i], nodeList[j], true);
                }
            }
        }
    }

    // For level use
    void LoadLevel(int level_no)
    {
        // This function load the game from plain text.
        string path = "Assets/Levels/" + "Level_" + level_no;

        Debug.Log(path);
        if (File.Exists(path))
        {
            string _data = File.ReadAllText(path);
            // The file has at least three lines: first "numNode|width|height", then node positions
            // as "x,y|x,y...", then edges as "source,dest,weight,dir|...".
            string[] _lvlList = _data.Split('\n');

            if (_lvlList.Length > 2)
            {
                // Extract out node list, edge data and numNode
                string[] _inf = _lvlList[0].Split('|');

                if (_inf.Length > 2)
                {
                    numNode = int.Parse(_inf[0]);
                    Debug.Log("Num Nodes - " + numNode);
                    nodeList = new Node[numNode];
                    nodePos = new Vector3[numNode];
                    // The arrays are only allocated when the header has three fields. Otherwise
                    // the later lines index null arrays.
                    edge = new int[numNode, numNode];
                    oneWay = new bool[numNode, numNode];

                    boardWidth = int.Parse(_inf[1]);
                    boardHeight = int.Parse(_inf[2]);
                }

                // Extract out node's position
                string[] _nodeList = _lvlList[1].Split('|');

                // Positions are applied only when their count matches numNode. If not, every node
                // stays at the origin.
                if (_nodeList.Length == numNode)
                {
                    for (int i = 0; i < _nodeList.Length; i++)
                    {
                        string[] _xy = _nodeList[i].Split(',');
                        // Nodes use z = -1, which puts them in front of lines drawn at z = 0.
                        nodePos[i] = new Vector3(int.Parse(_xy[0]), int.Parse(_xy[1]), -1f);
                    }
                }

                // Extract out edge path
                string[] _edgeList = _lvlList[2].Split('|');

                // Counts weights, not edge records, so an edge of weight 2 must be traced twice.
                numEdges = 0;

                Debug.Log("Edge Len - " + _edgeList.Length);

                for (int i = 0; i < _edgeList.Length; i++)
                {
                    string[] _edges = _edgeList[i].Split(',');
                    int source = int.Parse(_edges[0]);
                    int dest = int.Parse(_edges[1]);
                    int weight = int.Parse(_edges[2]);
                    int dir = int.Parse(_edges[3]);
                    numEdges += weight;

                    Debug.Log("" + source + ", " + dest + ", " + weight + ", " + dir);
                    // Forward writes only source to dest, and Backward writes only dest to source.
                    // NoDir writes both, so a directed edge can be entered from one end only.
                    if (dir == (int)Direction.Forward || dir == (int)Direction.NoDir)
                    {
                        edge[source, dest] = weight;
                        oneWay[source, dest] = dir != (int)Direction.NoDir;
                    }

                    if (dir == (int)Direction.Backward || dir == (int)Direction.NoDir)
                    {
                        edge[dest, source] = weight;
                        oneWay[dest, source] = dir != (int)Direction.NoDir;
                    }
                }
            }
        }
        else
        {
            Debug.LogError("Cannot load game data!");
        }
    }

    // Set up game board for graph presentation
    void SetupBoard()
    {
        levelCompleted = false;
        // One random colour is chosen per board, and every node shares it.
        int colorIndex = UnityEngine.Random.Range(0, colorList.Length);
        for (int i = 0; i < numNode; i++)
        {
            GameObject node = Instantiate(nodePrefab, nodePos[i], Quaternion.identity);
            node.GetComponent<SpriteRenderer>().color = colorList[colorIndex];
            node.name = "Node_" + i;
            node.transform.parent = transform;

            // Mapping of node structure with game board data
            nodeList[i] = node.GetComponentInChildren<Node>();
            // Init receives the array index. That index is the node's position, which is used to
            // index edge.
            nodeList[i].Init(i);
        }
    }

    void Update() 
    {
        if (levelCompleted)
        {
            return;
        }

        if (Input.GetMouseButtonDown(1)) 
        {
            UndoMove();
        }
        else if (Input.GetMouseButtonDown(2))
        {
            ResetBoard();
        }
        else
        {
            if(startNode != null && activeLine != null)
            {
                if (Input.GetMouseButton(0))
                {
                    Vector2 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                    // Stretches the rubber-band line from the current node to the pointer for as
                    // long as the left button is held.
                    if(activeLine)
                        activeLine.GetComponent<LineRenderer>().SetPosition(1, target); 
                }
            }
        }
    }

    public enum MouseEventType { Up, Entered, Down };

    public void MouseEvent(MouseEventType ev, Node node)
    {
        if (levelCompleted)
	    {
            return;	 
	    }

        switch (ev)
        {
            case MouseEventType.Down:
                // A drag may start from any node until the first edge is traced. After that it may
                // only start from the active node at the end of the path.
                if (activeNode == null)
                {
                    startNode = node;
                }
                else if (activeNode.position == node.position)
                {
                    startNode = node;
                }

                if (startNode != null && activeLine == null) 
                {
                    // Draw line between two nodes
                    activeLine = DrawLine(startNode, startNode);
                }
                break;

            case MouseEventType.Up:
                startNode = null;
                if (activeLine != null) 
                {
                    // The line is destroyed but the field is not cleared. Until Unity destroys the
                    // object, activeLine != null still holds, so a new Down will not create
                    // another line during that window.
                    Destroy(activeLine);
                }
                break;

            case MouseEventType.Entered:
                if(startNode != null)
                {
                    if (startNode.position != node.position)
                    {
                        if (edge[startNode.position, node.position] > 0)
                        {
                            // A two-way edge spends the pass in both directions. A one-way edge
                            // leaves the reverse entry, which may be a one-way edge of its own.
                            edge[startNode.position, node.position] -= 1;
                            if (!oneWay[startNode.position, node.position])
                                edge[node.position, startNode.position] -= 1;
                            edgeStack.Push(startNode.position);
                            edgeStack.Push(node.position);

                            numEdges--;

                            GameObject line = DrawLine(startNode, node);
                            lineStack.Push(line);
                            // The path now continues from the node just reached.
                            startNode = node;

                            if (activeNode != null)
                            {
                                activeNode.SetActive(false, true);
                            }
                            activeNode = node;
                            activeNode.SetActive(true, true);

                            if (activeLine != null) 
                            {
                                Destroy(activeLine);
                                // Restarts the rubber band at the new node. Otherwise it would
                                // stay anchored at the node the drag began from.
                                activeLine = DrawLine(startNode, startNode);
                            }

                            if (numEdges <= 0)
                                LevelCompleted();

                        }
                    }
                }
                break;
        }
    }

    void LevelCompleted()
    {
        levelCompleted = true;

        startNode = null;
        if (activeNode != null)
        {
             activeNode.SetActive(false, true);
             activeNode = null;
        }

        if (activeLine != null) 
        {
            Destroy(activeLine);
        }

        for (int i = 0; i < numNode; i++)
        {
            // Lights up every node to show the board is solved. The flag set above stops any
            // further input.
            nodeList[i].SetActive(true, false);
        }
    }

    // Draw line
    private GameObject DrawLine(Node start, Node end, bool refLine = false)
    {
        var line = new GameObject();

        line.transform.parent = this.transform;
        // The name is "RefEdge_i_j" for reference lines and "Edge_i_j" for traced ones.
        line.name = ((refLine)? "Ref" : string.Empty ) + "Edge_" + start.position + "_" + end.position;
        line.transform.position = start.transform.position;

        line.AddComponent<LineRenderer>();
        var lr = line.GetComponent<LineRenderer>();
        // Each call creates a new material instance.
        lr.material = new Material(Shader.Find("Sprites/Default"));

        if (refLine)
        {
            // Reference lines are drawn in half-transparent dark grey underneath the red lines the
            // player traces.
            lr.startColor = new Color(0.2f, 0.2f, 0.2f, 0.5f);
            lr.endColor = new Color(0.2f, 0.2f, 0.2f, 0.5f);
        }
        else
        {
            lr.startColor = Color.red;
            lr.endColor = Color.red;
        }

        lr.startWidth = 0.2f;
        lr.endWidth = 0.2f;
        lr.numCapVertices = 10;

        lr.SetPosition(0, start.transform.position);
        lr.SetPosition(1, end.transform.position);

        return line;
    }

    public void ResetBoard()
    {
        // Clear up the board
        foreach (Transform child in transform) {
            // Destroy is deferred until the end of the frame, so the old children still exist
            // while the new ones are being added.
            Destroy(child.gameObject);
        }

        // Rebuilds from the built-in test graph, not from the loaded level, with no move left to
        // undo.
        edgeStack.Clear();
        lineStack.Clear();
        SetupDummy();
        SetupBoard();
        DrawRefEdges();
    }

    public void UndoMove()
    {
        // The stack holds two entries per move, so fewer than two means nothing has been traced.
        if (edgeStack.Count < 2)
        {
            return;
        }

        int j = edgeStack.Pop();
        int i = edgeStack.Pop();
        Destroy(lineStack.Pop());

        // Gives back the tracing allowance, mirroring the decrement in MouseEvent.
        edge[i, j] += 1;
        if (!oneWay[i, j])
            edge[j, i] += 1;
        numEdges++;

        if (activeNode != null)
        {
            if (activeNode.position == i)
            { 
                activeNode.SetActive(false, true);
                // The active node moves back to whichever end of the undone edge it was not on.
                activeNode = nodeList[j];
                activeNode.SetActive(true, true);
            }
            else if (activeNode.position == j)
            {
                activeNode.SetActive(false, true);
                activeNode = nodeList[i];
                activeNode.SetActive(true, true);        
            }
        }

        // Once the path is empty, no node is kept as the required start, so the next drag can
        // begin anywhere.
        if(edgeStack.Count < 2)
        {
            // Cannot undo further, remove active node
            if (activeNode != null)
            {
                activeNode.SetActive(false, true);
                activeNode = null;
            }
        }
    }
}
