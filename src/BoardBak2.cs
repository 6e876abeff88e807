/*
 * Runs a simpler board for the same path puzzle, reading the level file from disk and drawing
 * every line itself with LineRenderer. Start loads the matrix, spawns the nodes, frames the camera
 * and draws grey reference lines. MouseEvent then consumes passes, records each move as a pair of
 * node indices on edgeStack and its red line on lineStack, and UndoMove pops both together. A
 * middle click swaps the board for a fixed five-node test graph.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class BoardBak2 : MonoBehaviour
{
    public enum MouseEventType { Up, Entered, Down };

    public GameObject nodePrefab;
    private GameObject activeLine;
    private int numNode;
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
    /// Passes left in the level; play ends when this reaches zero.
    /// </summary>
    public int numEdges;
    /// <summary>
    /// Node indices of each move, start pushed before end, so each move takes two entries.
    /// </summary>
    private Stack<int> edgeStack;
    /// <summary>
    /// Red line of each move, kept in step with the pairs on edgeStack.
    /// </summary>
    private Stack<GameObject> lineStack;
    private bool levelCompleted;
    
    /// <summary>
    /// Node colour choices; SetupBoard picks one per board.
    /// </summary>
    private readonly Color[] colorList = { Color.blue, Color.cyan, Color.green, Color.magenta, Color.yellow, Color.red };
    
    /// <summary>
    /// Order matters: LoadLevel sizes the arrays and reads positions, SetupBoard needs both, and
    /// DrawRefEdges needs the spawned nodes.
    /// </summary>
    void Start()
    {
        edgeStack = new Stack<int>();
        lineStack = new Stack<GameObject>();
        LoadLevel(1);
        SetupBoard();
        SetupCamera();
        DrawRefEdges();
    }

    private void SetupCamera()
    {
        Camera.main.transform.position = new Vector3((boardWidth - 1) / 2f, (boardHeight - 1) / 2f, -10f);
        // Fits width+2 units across, one more than Board; for example, width 4 at aspect 0.5 gives
        // a size of 6.
        Camera.main.orthographicSize = (boardWidth + 2) / ((float)Screen.width/Screen.height) / 2f;
    }

    /// <summary>
    /// Replaces the level with fresh arrays for a fixed test graph; every oneWay flag starts false,
    /// so each edge is two-way.
    /// </summary>
    private void SetupDummy()
    {
        // The test graph has five nodes, whatever the loaded level had.
        numNode = 5;
        nodeList = new Node[numNode];
        nodePos = new Vector3[numNode];
        edge = new int[numNode, numNode];
        oneWay = new bool[numNode, numNode];

        string data = "0,1,1|0,2,1|1,3,1|2,3,1|1,4,1|3,4,1";
        string[] edges = data.Split('|');
        // Counts edge entries, not weights; every weight in this graph is one, so the two agree.
        numEdges = edges.Length;
        for (int i = 0; i < edges.Length; ++i) {
            string[] ends = edges[i].Split(',');
            int istart = int.Parse(ends[0]);
            int iend = int.Parse(ends[1]);
            int weight = int.Parse(ends[2]);
            edge[istart, iend] = weight;
            edge[iend, istart] = weight;
        }

        nodePos[0] = new Vector3(-1, -1, 0);
        nodePos[1] = new Vector3(-1, 0, 0);
        nodePos[2] = new Vector3(1, -1, 0);
        nodePos[3] = new Vector3(1, 0, 0);
        nodePos[4] = new Vector3(0, 1, 0);
    }

    private void DrawRefEdges()
    {
        for (int i = 0; i < numNode; ++i) {
            for (int j = i+1; j < numNode; ++j) {
                // Any weight or direction gets a grey reference line, and j > i draws each pair
                // once.
                if (edge[i, j] > 0 || edge[j, i] > 0) {
                    DrawLine(nodeList[i], nodeList[j], true);
                }
            }
        }
    }

    /// <summary>
    /// Reads Assets/Levels/Level_&lt;n&gt; straight from disk through System.IO, so a relative path
    /// resolves against the working directory. The format is a header, node coordinates and
    /// 'start,end,weight,dir' edges.
    /// </summary>
    private void LoadLevel(int level_no)
    {
        string path = "Assets/Levels/Level_" + level_no;
        Debug.Log(path);
        if (File.Exists(path)){
            string saveFileText = File.ReadAllText(path);
            string[] lines = saveFileText.Split('\n');
            if (lines.Length > 2) {
                string[] parsRet = lines[0].Split('|');
                if (parsRet.Length > 2) {
                    numNode = int.Parse(parsRet[0]);
                    Debug.Log("Num Nodes - " + numNode);
                    nodeList = new Node[numNode];
                    nodePos = new Vector3[numNode];
                    edge = new int[numNode, numNode];
                    oneWay = new bool[numNode, numNode];

                    boardWidth = int.Parse(parsRet[1]);
                    boardHeight = int.Parse(parsRet[2]);
                }

                string[] nodes = lines[1].Split('|');
                // Positions are read only when their count matches the header; otherwise every
                // node stays at the origin.
                if (nodes.Length == numNode) {
                    for (int i = 0; i < nodes.Length; ++i) {
                        string[] xy = nodes[i].Split(',');
                        nodePos[i] = new Vector3(int.Parse(xy[0]), int.Parse(xy[1]), -1);
                    }
                }

                string[] edges = lines[2].Split('|');
                // Counts weights, not edge entries, so an edge of weight two is traced twice.
                numEdges = 0;
                Debug.Log("Edge Len - " + edges.Length);
                for (int i = 0; i < edges.Length; ++i) {
                    string[] ends = edges[i].Split(',');
                    int istart = int.Parse (ends [0]);
                    int iend = int.Parse(ends[1]);
                    int weight = int.Parse(ends[2]);
                    int dir = int.Parse(ends[3]);
                    numEdges += weight;
                    Debug.Log(string.Empty + istart + ", " + iend + ", " + weight + ", " + dir);
                    // A dir of 0 opens both directions, 1 only start to end and -1 only end to
                    // start; oneWay is set on directed entries.
                    if (dir == 0 || dir == 1) {
                        edge[istart, iend] = weight;
                        oneWay[istart, iend] = dir != 0;
                    }

                    if (dir == 0 || dir == -1) {
                        edge[iend, istart] = weight;
                        oneWay[iend, istart] = dir != 0;
                    }
                }
            }
        }else{
            Debug.LogError ("Cannot load game data!");
        }
    }

    /// <summary>
    /// Spawns a node per position, tinting each one's SpriteRenderer with the shared colour, so the
    /// prefab root must carry a SpriteRenderer.
    /// </summary>
    private void SetupBoard()
    {
        levelCompleted = false;
        // One random colour for all nodes; the integer Random.Range excludes its max.
        int rnd = UnityEngine.Random.Range(0, colorList.Length);
        
        for (int i = 0; i < numNode; ++i) {
            var obj = Instantiate(nodePrefab, nodePos[i], Quaternion.identity);
            obj.GetComponent<SpriteRenderer> ().color = colorList[rnd];
            obj.name = "Node_" + i;
            obj.transform.parent = transform;
            nodeList[i] = obj.GetComponentInChildren<Node>();
            nodeList[i].Init(i, null);
        }
    }

    /// <summary>
    /// Right click undoes, middle click resets to the test graph, and a held left button moves the
    /// follow line's end to the pointer, with the depth dropped through Vector2.
    /// </summary>
    void Update()
    {
        if (levelCompleted)
        {
            return;
        }

        if (Input.GetMouseButtonDown(1)) // Right click
        {
            UndoMove();
        } else if (Input.GetMouseButtonDown(2)) // Middle click
        {
            ResetBoard();
        } else if (startNode != null && activeLine != null && Input.GetMouseButton(0))
        {
            Vector2 curPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            if (activeLine) {
                activeLine.GetComponent<LineRenderer>().SetPosition(1, curPos);
            }
        }
    }

    /// <summary>
    /// Down starts a drag at any node before the first move and afterwards only on the path end;
    /// Entered moves along an edge with a pass left; Up ends the drag.
    /// </summary>
    public void MouseEvent(MouseEventType ev, Node node)
    {
        if (levelCompleted)
        {
            return;
        }

        switch (ev)
        {
            case MouseEventType.Down:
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
                    activeLine = DrawLine(startNode, startNode);
                }
                break;

            case MouseEventType.Up:
                startNode = null;
                if (activeLine != null)
                {
                    Destroy(activeLine);
                }
                break;

            case MouseEventType.Entered:
                if (startNode != null &&
                    startNode.position != node.position && 
                    edge[startNode.position, node.position] > 0)
                {
                    // Takes one pass; with edge[a, b] at 2 on a two-way edge, both sides fall to
                    // 1.
                    edge[startNode.position, node.position] -= 1;
                    // A one-way edge leaves the reverse entry, which may be a one-way edge of its
                    // own.
                    if (!oneWay[startNode.position, node.position]) {
                        edge[node.position, startNode.position] -= 1;
                    }
                    // Start is pushed before end, which UndoMove relies on when it pops end first.
                    edgeStack.Push(startNode.position);
                    edgeStack.Push(node.position);
                    numEdges -= 1;

                    GameObject line = DrawLine(startNode, node);
                    lineStack.Push(line);

                    // The reached node becomes the new drag start and the lit path end, so the
                    // drag carries on without a new press.
                    startNode = node;
                    if (activeNode != null) {
                        activeNode.SetActive(false);
                    }
                    activeNode = node;
                    activeNode.SetActive(true);
                    if (activeLine != null)
                    {
                        Destroy(activeLine);
                        activeLine = DrawLine(startNode, startNode);
                    }
                    if (numEdges <= 0)
                    {
                        LevelCompleted();
                    }
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Stops all input, clears the drag state and lights every node.
    /// </summary>
    private void LevelCompleted()
    {
        levelCompleted = true;
        startNode = null;
        if (activeNode != null) {
            activeNode.SetActive(false);
        }
        activeNode = null;
        if (activeLine != null) {
            Destroy (activeLine);
        }

        for (int i = 0; i < numNode; ++i) {
            nodeList[i].SetActive(true, false);
        }
    }

    /// <summary>
    /// Builds a line between the two nodes' world positions, grey and semi-transparent for
    /// reference lines and red for moves, with rounded caps; its name records both node indices.
    /// </summary>
    private GameObject DrawLine(Node start, Node end, bool refLine=false)
    {
        GameObject gObj = new GameObject();
        gObj.transform.parent = transform;
        gObj.name = (refLine ? "Ref" : string.Empty) + "Edge_" + start.position + "_" + end.position;
        gObj.transform.position = start.transform.position;
        gObj.AddComponent<LineRenderer>();
        LineRenderer line = gObj.GetComponent<LineRenderer>();
        line.material = new Material(Shader.Find("Sprites/Default"));
        if (refLine) {
            line.startColor = new Color(0.2f, 0.2f, 0.2f, 0.5f);
            line.endColor = new Color(0.2f, 0.2f, 0.2f, 0.5f);
        } else {
            line.startColor = Color.red;
            line.endColor = Color.red;
        }
        line.startWidth = 0.2f;
        line.endWidth = 0.2f;
        line.numCapVertices = 10;
        line.SetPosition(0, start.transform.position);
        line.SetPosition(1, end.transform.position);

        return gObj;
    }

    /// <summary>
    /// Destroys every child, nodes and lines alike, then rebuilds the board from the test graph.
    /// </summary>
    public void ResetBoard()
    {
        foreach (Transform child in transform) {
            Destroy(child.gameObject);
        }

        // No move of the old board is left to undo.
        edgeStack.Clear();
        lineStack.Clear();
        SetupDummy();
        SetupBoard();
        DrawRefEdges();
    }

    public void UndoMove()
    {
        // Needs at least one full pair; it pops end then start, destroys that move's line and
        // gives its pass back.
        if (edgeStack.Count < 2) {
            return;
        }

        int iend = edgeStack.Pop();
        int istart = edgeStack.Pop();
        Destroy(lineStack.Pop());
        edge[istart,iend] += 1;
        if (!oneWay[istart,iend]) {
            edge[iend,istart] += 1;
        }
        numEdges += 1;

        // The path end steps to the other end of the undone edge.
        if (activeNode != null) {
            if (activeNode.position == istart) {
                activeNode.SetActive(false);
                activeNode = nodeList[iend];
                activeNode.SetActive(true);

            } else if (activeNode.position == iend) {
                activeNode.SetActive(false);
                activeNode = nodeList[istart];
                activeNode.SetActive(true);
            }
        }
            
        // Once no moves remain, no path end is lit, so a new drag may start at any node.
        if (edgeStack.Count < 2 && activeNode != null) {
            activeNode.SetActive(false);
            activeNode = null;
        }
    }
}
