/*
 * Runs a grid-based level editor. Holding left Control while pressing a placeholder stamps a real
 * node there and records its column and row. Dragging with the left button from one stamped node
 * across others records one edge per crossing as text and draws a red line for each. Nodes report
 * mouse events through MouseEvent, while Update tracks keys, right-click undo and middle-click
 * hints. The position, edge and meta strings build up in fields until ExportBtn joins them into
 * three lines written to a numbered file. The edge matrix, numEdges and hintIdx are shared by
 * LoadLevel, UndoMove and the backtracking hint search.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class EditorBoard : MonoBehaviour {
    /// <summary>
    /// Instantiated both for grid placeholders and for real nodes, so it needs a SpriteRenderer on
    /// its root and an EditorNode on itself or a child.
    /// </summary>
    public GameObject nodePrefab;
    public GameObject hintHelper;
    public GameObject edgeDirection;

    // node information
    private GameObject activeLine;
    private LineRenderer activeLineRenderer;
    private LineRenderer refLineRenderer;

    private int numNode;
    /// <summary>
    /// Weight matrix indexed by node index; a value above zero at [a,b] lets the hint search step
    /// from a to b, and each step takes one unit in both directions.
    /// </summary>
    private int[, ] edge;
    private int boardWidth, boardHeight;
    private EditorNode[] nodeList;
    private Vector3[] nodePos;

    private EditorNode startNode;
    private EditorNode activeNode;
    private int numEdges;
    /// <summary>
    /// Gets two entries per recorded edge, the start pushed before the end, so UndoMove pops the
    /// end first; lineStack holds the matching drawn line.
    /// </summary>
    private Stack<int> edgeStack;
    private Stack<GameObject> lineStack;

    /// <summary>
    /// Count of stamped nodes, the next free index in nodeList, and the node count written to the
    /// meta line on export.
    /// </summary>
    private int nodeCount = 0;
    private bool isSetNodeFlag;

    readonly Color[] colorList = { Color.blue, Color.cyan, Color.green, Color.magenta, Color.yellow, Color.red };


    // saved strings
    string levelMeta = string.Empty;
    /// <summary>
    /// posOfNode gets "column,row|" per stamped node and edgeDescription gets "n1,n2,weight,dir|"
    /// per edge; each keeps a trailing '|' that ExportBtn trims.
    /// </summary>
    string posOfNode = string.Empty;
    string edgeDescription = string.Empty;

    //color
    int colorIdx;

    GameUi Ui;
    bool isShowingHint = false;
    /// <summary>
    /// Node indices of the path found by the hint search, with the last step on top.
    /// </summary>
    Stack<int> hintIdx = new Stack<int>();

    /// <summary>
    /// Order matters: the stacks must exist before any mouse event, Init sizes nodeList and edge
    /// before SetupBoard fills nodeList, and SetupCamera reads the same width and height.
    /// </summary>
    private void Start () {
        nodeCount = 0;
        // The integer Random.Range excludes its max, so the index is 0..5.
        colorIdx = UnityEngine.Random.Range(0, colorList.Length);
        Ui = GetComponent<GameUi> ();
        edgeStack = new Stack<int> ();
        lineStack = new Stack<GameObject> ();

        Init();
        SetupBoard();
        SetupCamera();
    }

    private void Init() {
        // Grid size comes from the dropdowns' stored values and defaults to 11 by 11; a 7 by 5
        // grid gives 35 nodeList slots and a 35 by 35 matrix.
        boardWidth = PlayerPrefs.GetInt("_gridX", 11);
        boardHeight = PlayerPrefs.GetInt("_gridY", 11);

        var numNode = boardWidth * boardHeight;
        nodeList = new EditorNode[numNode];

        edge = new int[numNode, numNode];
        for (int i = 0; i < 25; i++) {
            for (int j = 0; j < 25; j++) {
                edge[i, j] = 0;
            }
        }
    }

    private void SetupCamera(){
        // Centres the camera on the grid, so width 11 puts x at 5. The orthographic half-height
        // lets the width plus one cell of margin on each side fit: width 11 on a 16:9 screen gives
        // (13 / 1.778) / 2 ≈ 3.66.
        Camera.main.transform.position = new Vector3((boardWidth - 1)/2f, (boardHeight - 1)/2f, -10);
        Camera.main.orthographicSize = ((boardWidth +2 ) / ((float)Screen.width/ Screen.height) )/2;
    }

    private void SetupDummy () {
        // Fills edge both ways from fixed "n1,n2,count" entries and places five nodes, so nodePos
        // needs at least 5 slots and edge at least 5 by 5.
        string description = "0,1,1|0,2,1|1,3,1|2,3,1|1,4,1|3,4,1";
        string[] sEdges = description.Split('|');
        numEdges = sEdges.Length;

        for (int i = 0; i < sEdges.Length; i++) {
            string[] sEdge = sEdges[i].Split(',');
            int n1 = int.Parse(sEdge[0]);
            int n2 = int.Parse(sEdge[1]);
            int count = int.Parse(sEdge[2]);
            edge[n1, n2] = count;
            edge[n2, n1] = count;
        }

        nodePos[0] = new Vector3(-1, -1, 0);
        nodePos[1] = new Vector3(-1, 0, 0);
        nodePos[2] = new Vector3(1, -1, 0);
        nodePos[3] = new Vector3(1, 0, 0);
        nodePos[4] = new Vector3(0, 1, 0);
    }

    private void LoadLevel (int level_no) {
        // [File Structure]
        //      numNode|boardWidth|boardHeight
        //      node positions
        //      x1,y1,z1|x2,y2,z2|xn,yn,zn
        //      edge description
        //      n1,n2,weight|n1,n2,weight
        // 
        string levelPath = "Levels/Editor_Game_1";
        Debug.Log (levelPath);
        var tempResources = Resources.Load<TextAsset> (levelPath);
        if (tempResources != null) {
            string text = tempResources.text;

            var lines = text.Split ('\n');
            if (lines.Length > 2) {
                // Setup board config
                var firstLine = lines[0].Split ('|');
                if (firstLine.Length > 2) {
                    numNode = int.Parse (firstLine[0]);
                    nodeList = new EditorNode[numNode];
                    nodePos = new Vector3[numNode];
                    edge = new int[numNode, numNode];
                    boardWidth = int.Parse (firstLine[1]);
                    boardHeight = int.Parse (firstLine[2]);
                }

                // node positions
                var secondLine = lines[1].Split ('|');
                // Positions are read only when their count matches numNode. Setting z to -1 puts
                // real nodes nearer the camera than the placeholders at z 0.
                if (secondLine.Length == numNode) {
                    for (int i = 0; i < secondLine.Length; i++) {
                        var vectorString = secondLine[i].Split (',');
                        nodePos[i] = new Vector3 (int.Parse (vectorString[0]), int.Parse (vectorString[1]), -1);
                    }
                }

                // Creates the placeholders and then one real node per nodePos entry, overwriting
                // nodeList slots so the edge lookups below hit the real nodes.
                SetupBoard();

                var edgeDescription = lines[2].Split ('|');
                numEdges = edgeDescription.Length;
                // The reference line gets one point per edge plus the first edge's start, all at z
                // 1. It traces the edges in file order as a single path, which reads correctly
                // when each edge starts where the previous one ended.
                refLineRenderer.positionCount = edgeDescription.Length + 1;
                for (int i = 0; i < edgeDescription.Length; i++) {
                    var edgeString = edgeDescription[i].Split (',');

                    int n1 = int.Parse (edgeString[0]);
                    int n2 = int.Parse (edgeString[1]);
                    int weight = int.Parse (edgeString[2]);
                    int direction = int.Parse (edgeString[3]); // 0, 1, -1 go both, n1 -> n2, n2 -> n1

                    if (i == 0) {
                        Vector3 p1 = nodeList[n1].transform.position;
                        refLineRenderer.SetPosition (0, new Vector3 (p1.x, p1.y, 1));
                    }

                    Vector3 p2 = nodeList[n2].transform.position;
                    refLineRenderer.SetPosition (i + 1, new Vector3 (p2.x, p2.y, 1));

                    // For example, "2,5,1,1" sets only edge[2,5] = 1, "2,5,1,-1" sets only
                    // edge[5,2], and direction 0 sets both.
                    if (direction == 0 || direction == 1) {
                        edge[n1, n2] = weight;
                    }
                    if (direction == 0 || direction == -1) {
                        edge[n2, n1] = weight;
                    }

                    if (direction != 0) {
                        // Instantiate Direction Pointer
                        var direObj = GameObject.Instantiate (edgeDirection);
                        // The arrow sits at the edge's midpoint and is turned by Init to point
                        // from its first node to its second.
                        direObj.transform.position = Vector3.Lerp (nodeList[n1].transform.position, nodeList[n2].transform.position, 0.5f);
                        if (direction == 1) {
                            // n1 -> n2
                            direObj.GetComponent<EditorEdgeDirection> ().Init (nodeList[n1], nodeList[n2]);
                        } else if (direction == -1) {
                            // n1 <- n2
                            direObj.GetComponent<EditorEdgeDirection> ().Init (nodeList[n2], nodeList[n1]);
                        }
                    }
                }
            }
        } else {
            Debug.LogError ("Cannot load game data!");
        }
    }

    /// <summary>
    /// Places the placeholders column by column, so index = i * height + j; in an 11-high grid,
    /// column 2 row 3 is index 25. It then instantiates numNode real nodes at nodePos in one
    /// colour, reusing nodeList slots from 0.
    /// </summary>
    private void SetupBoard () {
        GameObject dummyGroup = new GameObject ();
        dummyGroup.name = "DummyGroup";
        dummyGroup.transform.parent = transform;
        int dotIndex = 0;
        for (int i = 0; i < boardWidth; ++i) {
            for (int j = 0; j < boardHeight; ++j) {
                GameObject GO_SingleDot = Instantiate (nodePrefab, new Vector3 (i, j, 0), Quaternion.identity);
                // Floor((n - 1) / 2) picks the centre line to tint yellow: 5 for n = 11, and 4 for
                // n = 10, the lower of the two middle lines.
                if(j == Mathf.Floor((boardHeight-1)/2f) ||  i == Mathf.Floor((boardWidth-1)/2f)){
                    GO_SingleDot.GetComponent<SpriteRenderer> ().color = new Color(0.8f, 0.8f, 0.0f, 0.2f);
                } else {
                    GO_SingleDot.GetComponent<SpriteRenderer> ().color = new Color (0.8f, 0.8f, 0.8f, 0.2f);
                }
                
                GO_SingleDot.name = "DummyNode_" + i + "_" + j;
                GO_SingleDot.transform.parent = dummyGroup.transform;
                nodeList[dotIndex] = GO_SingleDot.GetComponentInChildren<EditorNode>();
                nodeList[dotIndex].Init (dotIndex, this, false);
                nodeList[dotIndex].setColumnRow(i, j);
                dotIndex++;
            }
        }

        // Set random color for this group
        int colorIdx = (int) (UnityEngine.Random.value * (colorList.Length));
        for (int i = 0; i < numNode; i++) {
            GameObject temp = Instantiate (nodePrefab, nodePos[i], Quaternion.identity);
            temp.GetComponent<SpriteRenderer> ().color = colorList[colorIdx];
            temp.name = "Node_" + i;
            temp.transform.parent = transform;
            nodeList[i] = temp.GetComponentInChildren<EditorNode> ();
            nodeList[i].Init (i, this, false);
        }
    }

    private void Update() {
        // Key down and key up events keep isSetNodeFlag true exactly while left Control is held.
        if (Input.GetKeyDown (KeyCode.LeftControl)) {
            isSetNodeFlag = true;
        }
        if (Input.GetKeyUp (KeyCode.LeftControl)) {
            isSetNodeFlag = false;
        }

        // Right and middle clicks return early, so the line drag is not updated in that frame.
        if (Input.GetMouseButtonDown (1)) {
            UndoMove ();
            return;
        }

        if (Input.GetMouseButtonDown(2)) {
            GetHint ();
            return;
        }

        if (startNode != null && activeLine != null && Input.GetMouseButton (0)) {
            // Casting to Vector2 drops the depth, so the line end follows the cursor at z 0.
            Vector2 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
            if (activeLine) {
                activeLine.GetComponent<LineRenderer> ().SetPosition (1, mousePos);
            }
        }
    }

    public enum MouseEventType {
        Up = 0, Entered = 1, Down = 2
    }

    /// <summary>
    /// Down starts a drag from the pressed node and opens a zero-length rubber-band line, stamping
    /// a node first if Control is held. Up ends the drag and removes the rubber band. Entered
    /// records an edge when the drag reaches another node.
    /// </summary>
    public void MouseEvent(MouseEventType ev, EditorNode node) {
        switch (ev) {
            case MouseEventType.Down:
            {
                if (isSetNodeFlag) {
                    SetNode (node);
                }

                if (activeNode == null) {
                    startNode = node;
                    Debug.Log ("Set start node");
                }
                else if (activeNode.position == node.position) {
                    startNode = node;
                    Debug.Log ("Set start node again!");
                }

                if (startNode != null && activeLine == null) {
                    activeLine = DrawLine (startNode, startNode);
                    Debug.Log ("Line dwawn");
                }
                break;
            }
            case MouseEventType.Up:
            {
                startNode = null;
                if (activeLine != null) {
                    Destroy (activeLine);
                }
                break;
            }
            case MouseEventType.Entered:
            {
                if (startNode != null && startNode.position != node.position) {
                    // Only nodes created by SetNode accept edges. A node at the same spot as
                    // startNode is ignored.
                    if (!node.isSelected () || node.transform.position == startNode.transform.position) {
                        return;
                    }

                    int weight = 1;
                    int dir = 0;

                    // F records direction 1 (start to end) and B records -1, each with weight 1; W
                    // records an undirected edge of weight 2.
                    if (Input.GetKey (KeyCode.F)) {
                        dir = 1;
                    } else if (Input.GetKey (KeyCode.B)) {
                        dir = -1;
                    } else if (Input.GetKey (KeyCode.W)) {
                        weight = 2;
                    }

                    setEdgeDescription(startNode.position, node.position, weight, dir);

                    edgeStack.Push (startNode.position);
                    edgeStack.Push (node.position);

                    GameObject line = DrawLine (startNode, node);
                    lineStack.Push (line);

                    // The reached node becomes the next start, so one drag records a chain of
                    // edges. The rubber band is rebuilt from that new start.
                    startNode = node;
                    if (activeNode != null) {
                        activeNode.SetActive(false, true);
                    }
                    activeNode = null;

                    if (activeLine != null) {
                        Destroy (activeLine);
                        activeLine = DrawLine (startNode, startNode);
                    }
                }
                break;
            }
        }
    }

    //set node from selected node
    private void SetNode(EditorNode editorNode)
    {
        // Stamps a selectable node over the pressed placeholder with index nodeCount and copies
        // its column and row. It appends them to posOfNode so the exported positions stay in index
        // order. nodeList slot nodeCount is overwritten, replacing the placeholder reference held
        // there.
        GameObject temp = Instantiate(nodePrefab, editorNode.transform.position, Quaternion.identity);
        temp.GetComponent<SpriteRenderer>().color = colorList[colorIdx];
        temp.name = "Node_" + nodeCount;
        temp.transform.parent = transform;
        nodeList[nodeCount] = temp.GetComponentInChildren<EditorNode>();
        nodeList[nodeCount].Init(nodeCount, this, true);
        nodeList[nodeCount].setColumnRow(editorNode.getColumn(), editorNode.getRow());
        setPosOfNode(editorNode.getColumn(), editorNode.getRow());
        nodeCount++;
    }

    private void LevelCompleted()
    {
        // Clears the drag state, then plays a non-looping animation on nodes 0 to numNode - 1.
        startNode = null;
        if (activeNode != null)
        {
            activeNode.SetActive(false, true);
        }
        activeNode = null;
        if (activeLine != null)
        {
            Destroy(activeLine);
        }
        for (int i = 0; i < numNode; i++)
        {
            nodeList[i].SetActive(true, false);
        }
    }

    private GameObject DrawLine(EditorNode start, EditorNode end)
    {
        return DrawLine(start.transform.position, end.transform.position);
    }

    private GameObject DrawLine(Vector3 start, Vector3 end)
    {
        // Both ends are set to z 0.5, behind nodes at z 0. Each call builds a new GameObject and
        // material, and the caller must Destroy the object.
        Vector3 startPos = new Vector3(start.x, start.y, .5f);
        Vector3 endPos = new Vector3(end.x, end.y, .5f);
        GameObject line = new GameObject();
        line.transform.parent = transform;
        line.transform.position = startPos;
        line.AddComponent<LineRenderer>();
        LineRenderer lr = line.GetComponent<LineRenderer>();
        lr.material = new Material(Shader.Find("Sprites/Default"));
        lr.startColor = Color.red;
        lr.endColor = Color.red;
        lr.startWidth = 0.2f;
        lr.endWidth = 0.2f;
        lr.numCapVertices = 10;
        lr.SetPosition(0, startPos);
        lr.SetPosition(1, endPos);
        return line;
    }

    private GameObject DrawEmptyLine()
    {
        // Makes a translucent teal line with no points set, placed at z 1; the caller supplies the
        // positions.
        GameObject line = new GameObject();
        line.transform.parent = transform;
        line.transform.position = new Vector3(0, 0, 1);
        line.AddComponent<LineRenderer>();
        LineRenderer lr = line.GetComponent<LineRenderer>();
        lr.material = new Material(Shader.Find("Sprites/Default"));
        lr.startColor = new Color(0f, .5f, .5f, .5f);
        lr.endColor = new Color(0f, .5f, .5f, .5f);
        lr.startWidth = 0.2f;
        lr.endWidth = 0.2f;
        lr.numCapVertices = 10;
        lr.numCornerVertices = 10;
        return line;
    }

    public void UndoMove()
    {
        // Needs a full pair, i.e. at least one recorded edge.
        if (edgeStack.Count < 2)
        {
            return;
        }

        int start = edgeStack.Pop();
        int end = edgeStack.Pop();

        Destroy(lineStack.Pop());
        // Gives back one unit of weight in both directions and counts the edge as still to be
        // used, matching what the hint search takes per step.
        edge[start, end]++;
        edge[end, start]++;
        numEdges++;

        if (activeNode != null)
        {
            // If the highlighted node is an end of the removed edge, the highlight moves to the
            // other end.
            if (activeNode.position == start) {
                activeNode.SetActive(false, true);
                activeNode = nodeList[end];
                activeNode.SetActive(true, true);
            }
            else if (activeNode.position == end)
            {
                activeNode.SetActive(false, true);
                activeNode = nodeList[start];
                activeNode.SetActive(true, true);
            }
        }

        // Once no full pair is left, the highlight is cleared.
        if (edgeStack.Count < 2 && activeNode != null)
        {
            activeNode.SetActive(false);
            activeNode = null;
        }
        
        // Keeps the saved text in step by dropping its last edge entry.
        undoFromString();
    }

    public void GetHint()
    {
        // A hint is refused when none are left or while one is still animating.
        if (MyGameManager.instance.totalHints <= 0) {
            return;
        }

        if(isShowingHint) {
            return;
        }
        isShowingHint = true;

        hintIdx.Clear();

        // The search runs on a copy, so the live matrix is untouched.
        var tempEdge = (int [,])edge.Clone();

        var isAvailable = false;
        int startOfHint = -1;

        if (activeNode != null) {
            // start at hanging node
            startOfHint = activeNode.position;
            isAvailable = GetHint(startOfHint, numEdges, tempEdge);
            
        } else {
            // A failed search restores every edge it took, so tempEdge is whole again before the
            // next start is tried.
            for (int i = 0; i < numNode; i++) {
                isAvailable = GetHint (i, numEdges, tempEdge);
                if (isAvailable){
                    startOfHint = i;
                    break;
                }
            }
        }

        if (isAvailable && startOfHint >= 0) {
            // Stack ToArray lists the newest entry first, so the loop walks it backwards. Pushes
            // of 3, 7, 2 give [2, 7, 3], and the helper moves to 3, then 7, then 2.
            var idx = hintIdx.ToArray();

            Vector3 pos = nodeList[startOfHint].transform.position;
            // z -2 keeps the helper in front of the nodes.
            pos[2] = -2;
            var hintHelperObj =  Instantiate(hintHelper, pos, Quaternion.identity);
            hintHelperObj.transform.parent = transform;

            var seq = DOTween.Sequence();
            seq.SetDelay(0.5f);
            for (int i = idx.Length - 1; i >=0; i--) {
                var nextPos = nodeList[idx[i]].transform.position;
                nextPos[2] = -2;
                seq.Append(hintHelperObj.transform.DOMove(nextPos, 1f));
            }

            seq.OnComplete(()=> {
                isShowingHint = false;
                Destroy(hintHelperObj, 0.5f);
            });
            seq.Play();

        } else {
            isShowingHint = false;
        }
        
        // A hint is charged whenever it passes the guards above, even if no path was found.
        if (MyGameManager.instance.totalHints > 0){
            MyGameManager.instance.totalHints--;
        }
        Ui.UpdateTopBar();

    }

    /// <summary>
    /// Depth-first backtracking search for a walk of numEdge more steps starting at anPos. Each
    /// step takes one unit from both directions, pushes the neighbour and recurses; on failure it
    /// pops and restores the unit. With edges 0-1 and 1-2, numEdge 2 and start 0, it pushes 1 then
    /// 2 and returns true. Worst-case time grows exponentially with numEdge.
    /// </summary>
    public bool GetHint(int anPos, int numEdge, int [,] edges) {
        if (numEdge == 0) {
            return true;
        }

        for (int i = 0; i < numNode; i++) {
            if (edges[anPos,i] > 0) {
                hintIdx.Push(i);
                edges[anPos, i]--;
                edges[i, anPos]--;

                bool isAvailable = GetHint(i, numEdge-1, edges);
                if (isAvailable) {
                    return true;
                }
                
                hintIdx.Pop();
                edges[anPos, i]++;
                edges[i, anPos]++;
            }
        }
        return false;
    }

    /// <summary>
    /// Writes "nodeCount|width|height", then the positions, then the edges, with trailing '|'
    /// trimmed, as the three lines that LoadLevel reads.
    /// </summary>
    public void ExportBtn () {
        setLevelMeta();
        Debug.Log("--------------------Exported------------------");
        Debug.Log(levelMeta);
        Debug.Log(posOfNode);
        Debug.Log(edgeDescription);
        WriteDataToFile(levelMeta + "\n" + posOfNode.TrimEnd('|') + "\n" + edgeDescription.TrimEnd('|'));
        Debug.Log("------------------------------------------------");
    }

    public void ResetBtn () {
        // Reloading the scene reruns Start, so the board is rebuilt at the currently stored grid
        // size with all edits cleared.
        SceneManager.LoadScene ("BoardEditor", LoadSceneMode.Single);
    }

    private void setLevelMeta () {
        levelMeta = nodeCount + "|" + boardWidth + "|" + boardHeight;
    }

    private void setPosOfNode (int column, int row) {
        posOfNode += column + "," + row + "|";
        Debug.Log(posOfNode);
    }

    private void setEdgeDescription (int n1, int n2, int weight, int dir) {
        edgeDescription += n1 + "," + n2 + "," + weight + "," + dir + "|";
        Debug.Log("edge - " + edgeDescription);
    }

    private void undoFromString () {
        // Drops the last entry: "0,1,1,0|1,2,2,0|" is trimmed to "0,1,1,0|1,2,2,0" and cut after
        // its last '|', giving "0,1,1,0|". With a single entry there is no separator, so the text
        // becomes empty. The shortest entry is 8 characters.
        if (edgeDescription.Length >= 8) {
            var trimmed = edgeDescription.TrimEnd('|');
            int lastSeparator = trimmed.LastIndexOf('|');
            edgeDescription = lastSeparator >= 0 ? trimmed.Substring(0, lastSeparator + 1) : string.Empty;
        }
    }

    public void WriteDataToFile (string data) {
        File.WriteAllText(GetPath(), data);
    }

    private string GetPath () {
        // Each call advances the stored counter, so every export goes to a new file. The first
        // export writes Game_0 and stores 1, and the next writes Game_1 and stores 2.
        int level = 0;

        if (PlayerPrefs.HasKey("_level")) {
            level = PlayerPrefs.GetInt("_level", 1);

            PlayerPrefs.SetInt("_level", level+1);
        } else {
            PlayerPrefs.SetInt("_level", 1);
        }

        // Android and iOS use the persistent data path and other platforms use the data path; the
        // DesignedByMe folder is created when missing.
        var path = (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) ? Application.persistentDataPath : Application.dataPath;
        path += "/DesignedByMe/";
        var fileName = path + "Game_" + level + ".txt";

        if (!Directory.Exists(path)) {
            Directory.CreateDirectory(path);
        }

        return fileName;
    }
}
