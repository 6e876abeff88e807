/*
 * Runs one puzzle level in which the player traces a path through a graph, spending one pass of an
 * edge per move until every pass is used. LoadLevel reads the level text into a matrix of
 * remaining passes plus a matrix of one-way flags, then spawns the nodes and reference edges.
 * Pointer events from the nodes flow into MouseEvent, which consumes passes, draws traced edges
 * and pushes them on a stack that UndoMove pops. A hint runs a depth-first search on a copy of the
 * matrix and replays the first steps of the found path as a tween that calls fillLine. Input is
 * ignored while a hint plays or after the level is completed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using DG.Tweening;

public class Board : MonoBehaviour
{
    private GameUi Ui;
    public enum MouseEventType { Up, Entered, Down };

    public GameObject nodePrefab;
    public GameObject hintHelper;
    public GameObject edgePrefab;
    /// <summary>
    /// Line that follows the pointer during a drag from startNode; Update moves its far end, and it
    /// is redrawn at the new node after each move.
    /// </summary>
    private GameObject activeLine;
    private LineRenderer activeLineRenderer;
    private int numNode;
    /// <summary>
    /// edge[i, j] is the number of passes still allowed from node i to node j; zero means no move
    /// that way.
    /// </summary>
    private int[,] edge;
    /// <summary>
    /// True where edge[i, j] belongs to a one-way edge, whose pass leaves the reverse side alone.
    /// </summary>
    private bool[,] oneWay;
    private int boardWidth;
    private int boardHeight;
    /// <summary>
    /// Indexed by node position, the same index used for the rows and columns of edge and oneWay.
    /// </summary>
    private Node[] nodeList;
    private Vector3[] nodePos;
    /// <summary>
    /// Node the current drag starts from; null when no drag is in progress.
    /// </summary>
    private Node startNode;
    /// <summary>
    /// End of the traced path, lit through SetActive; once it is set, a new drag may only begin on
    /// this node.
    /// </summary>
    private Node activeNode;
    /// <summary>
    /// Passes left in the whole level: the sum of the loaded weights, minus one per move and plus
    /// one per undo.
    /// </summary>
    private int totalWeight;
    /// <summary>
    /// Traced edges in move order, so UndoMove removes the latest move first.
    /// </summary>
    private Stack<Edge> edgeStack;
    /// <summary>
    /// Path found by the hint search, with the most recently reached node on top.
    /// </summary>
    private Stack<int> hintIdx = new Stack<int>();
    private Dictionary<string, object> gameInfo;
    private bool levelCompleted;
    private bool isShowingHint;

    /// <summary>
    /// Registers the level start with analytics using the current level and game from
    /// MyGameManager, so that manager must exist before this board wakes.
    /// </summary>
    void Awake()
    {
        gameInfo = new Dictionary<string, object>();
        setAnalyticsGameInfo();
        AnalyticsEvent.LevelStart("1", gameInfo);
        Ui = GetComponent<GameUi>();
    }

    /// <summary>
    /// LoadLevel must run before SetupCamera, because the camera uses the board width and height
    /// read from the level.
    /// </summary>
    void Start()
    {
        edgeStack = new Stack<Edge>();
        LoadLevel(4);
        SetupCamera();
    }

    private void SetupCamera()
    {
        // Centres the camera on node grid coordinates 0 to width-1 and 0 to height-1.
        Camera.main.transform.position = new Vector3((boardWidth - 1) / 2f, (boardHeight - 1) / 2f, -10f);
        // Orthographic size is half the visible height, and dividing by the aspect ratio makes
        // width+1 units fit across. Example: width 5 on a 1080x2160 screen gives 6 / 0.5 / 2 = 6,
        // a view 12 high and 6 wide.
        Camera.main.orthographicSize = (boardWidth + 1) / ((float)Screen.width/Screen.height) / 2f;
    }

    /// <summary>
    /// Writes a fixed five-node test graph into the existing arrays, which must already hold at
    /// least five nodes; every edge is two-way with one pass.
    /// </summary>
    private void SetupDummy()
    {
        string data = "0,1,1|0,2,1|1,3,1|2,3,1|1,4,1|3,4,1";
        string[] edges = data.Split('|');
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

    /// <summary>
    /// Level text has three lines: node count, width and height separated by '|'; node coordinates
    /// as 'x,y' pairs; and edges as 'start,end,weight,dir'. The asset path comes from
    /// MyGameManager's current level and game.
    /// </summary>
    private void LoadLevel(int level_no)
    {
        Debug.Log ("Current game - " + MyGameManager.instance.currentGame + " - " + MyGameManager.instance.currentLevel);
		string path =  "Levels/Level_" + MyGameManager.instance.currentLevel + "/Game_" + MyGameManager.instance.currentGame;
		Debug.Log (path);
        var textAsset = Resources.Load<TextAsset>(path);
		if (textAsset != null){
			string saveFileText = textAsset.text;
			string[] lines = saveFileText.Split('\n');
			if (lines.Length > 2) {
				string[] parsRet = lines[0].Split('|');
				if (parsRet.Length > 2) {
					numNode = int.Parse(parsRet[0]);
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

				// Nodes are spawned before the edge line is parsed, because DrawLine needs the
				// nodeList entries at both ends of each edge.
				SetupBoard ();

				string[] edges = lines[2].Split('|');
				totalWeight = 0;
				for (int i = 0; i < edges.Length; ++i) {
					string[] ends = edges[i].Split(',');
					int istart = int.Parse (ends [0]);
					int iend = int.Parse(ends[1]);
					int weight = int.Parse(ends[2]);
					int dir = int.Parse(ends[3]);
					totalWeight += weight;
					// Every edge gets a reference line drawn through Edge with refLine 1, its
					// weight and its direction.
					GameObject line = DrawLine(nodeList[istart], nodeList[iend], 1, weight, dir);

					// A dir of 0 opens both directions, 1 only start to end and -1 only end to
					// start. Example: '2,5,3,-1' sets edge[5, 2] = 3 and oneWay[5, 2], leaving
					// edge[2, 5] at zero.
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
        // Runs whether or not the asset was found; an interstitial ad is requested once the
        // manager's adCounter has reached zero.
        Ui.ProcessRateDialog();
        Ui.ProcessTutorial();
        if(MyGameManager.instance.adCounter <= 0){
            StartCoroutine(AdManager.instance.ProcessInterstitial(0.5f));
        }
    }

    /// <summary>
    /// Spawns one node per position under this board and gives each node its index, which doubles
    /// as its row and column in edge.
    /// </summary>
    private void SetupBoard()
    {
        levelCompleted = false;
        for (int i = 0; i < numNode; ++i) {
            GameObject obj = GameObject.Instantiate(nodePrefab, nodePos[i], Quaternion.identity);
            obj.name = "Node_" + i;
            obj.transform.parent = transform;
            // The Node component may sit on a child of the prefab, hence GetComponentInChildren.
            nodeList[i] = obj.GetComponentInChildren<Node>();
            nodeList[i].Init(i, this);
        }
    }

    /// <summary>
    /// Polls the mouse each frame: right click undoes, middle click opens the hint dialog, and
    /// while the left button is held during a drag the follow line's end tracks the pointer.
    /// </summary>
    void Update()
    {
        if (levelCompleted || isShowingHint)
        {
            return;
        }

        if (Input.GetMouseButtonDown(1)) // Right click
        {
            UndoMove();
        } else if (Input.GetMouseButtonDown(2)) // Middle click
        {
            GetHint();
        } else if (startNode != null && activeLine != null && Input.GetMouseButton(0))
        {
            // Assigning to a Vector2 drops the depth, so the line's end sits at z 0.
            Vector2 curPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            if (activeLine) {
                activeLine.GetComponent<LineRenderer>().SetPosition(1, curPos);
            }
        }
    }

    /// <summary>
    /// Down starts a drag at any node while no path exists, and afterwards only on the path's end.
    /// Entered makes a move when the pointer reaches a node that startNode still has a pass to, and
    /// Up ends the drag.
    /// </summary>
    public void MouseEvent(MouseEventType ev, Node node)
    {
        if (levelCompleted || isShowingHint)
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

                // Destroy does not null the field, but Unity's == reports a destroyed object as
                // null, so a drag after Up draws a fresh follow line.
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
                    // Consumes one pass, and on a two-way edge the reverse pass too; with weight
                    // 2, edge[a, b] and edge[b, a] both fall to 1, while the level total drops by
                    // one.
                    AddPasses(edge, startNode.position, node.position, -1);
                    totalWeight -= 1;
                    GameObject line = DrawLine(startNode, node);
                    // Passes the count held before this move, for example 2 when the entry went
                    // from 2 to 1.
                    line.GetComponent<Edge>().UpdateWeight(edge[startNode.position, node.position] + 1);
                    edgeStack.Push(line.GetComponent<Edge>());

                    // The reached node becomes both the new drag start and the lit path end, so
                    // the drag continues without a new press.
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
                    if (totalWeight <= 0)
                    {
                        LevelCompleted();
                    }
                    if (SoundManager.instance.isSoundOn()) {
                        SoundManager.instance.PlaySound(SoundManager.Sound.Touch);
                    }
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Clears the drag and the path end, lights every node, then shows the win panel, switches
    /// theme, logs completion and updates the rate counter. Setting levelCompleted makes Update and
    /// MouseEvent ignore all further input.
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

        if (SoundManager.instance.isSoundOn()) {
            SoundManager.instance.PlaySound(SoundManager.Sound.Complete);
        }

        StartCoroutine(Ui.ShowWinPanel());

        MyGameManager.instance.ChangeTheme ();

        AnalyticsEvent.LevelComplete("GameScene",gameInfo);

        MyGameManager.instance.UpdateRateCount();
    }

    /// <summary>
    /// Spawns an edge prefab under the board and lets Edge set itself up; traced and follow lines
    /// use the defaults of refLine 0, weight 1 and two-way.
    /// </summary>
    private GameObject DrawLine(Node start, Node end, int refLine=0, int weight=1, int dir=0)
    {
        var gObj = Instantiate(edgePrefab);
        gObj.GetComponent<Edge>().Init(start, end, refLine, weight, dir);
        gObj.transform.parent = transform;
        return gObj;
    }

    /// <summary>
    /// Creates a bare semi-transparent teal LineRenderer object at z 1 with rounded caps and
    /// corners.
    /// </summary>
    private GameObject DrawEmptyLine()
    {
        GameObject gObj = new GameObject();
        gObj.transform.parent = transform;
        gObj.transform.position = new Vector3(0, 0, 1);
        gObj.AddComponent<LineRenderer>();
        LineRenderer line = gObj.GetComponent<LineRenderer>();
        line.material = new Material(Shader.Find("Sprites/Default"));
        line.startColor = new Color(0, 0.5f, 0.5f, 0.5f);
        line.endColor = new Color(0, 0.5f, 0.5f, 0.5f);
        line.startWidth = 0.2f;
        line.endWidth = 0.2f;
        line.numCapVertices = 10;
        line.numCornerVertices = 10;
        
        return gObj;
    }

    /// <summary>
    /// Button handler for undo; it does nothing while a hint plays.
    /// </summary>
    public void UndoBtn(){
        if (isShowingHint) {
            return;
        }
        UndoMove ();
        SoundManager.instance.PlaySound (SoundManager.Sound.Undo);
    }

    /// <summary>
    /// fromHint lets the hint search undo moves while input is blocked; returns false when nothing
    /// is left to undo.
    /// </summary>
    private bool UndoMove(bool fromHint=false)
    {
        // With nothing to undo, or on a player undo during a hint, it returns false; the hint
        // search loops on this return value.
        if (edgeStack.Count < 1 || (isShowingHint && !fromHint)) {
            return false;
        }

        Edge e = edgeStack.Pop();
        int istart = e.startNode.position;
        int iend = e.endNode.position;
        Destroy(e.gameObject);

        // Gives back the popped move's pass, mirroring the AddPasses call with -1 that made the
        // move.
        AddPasses(edge, istart, iend, 1);
        totalWeight += 1;

        // The path end moves to the other end of the removed edge; after a normal move it sits on
        // endNode, so it steps back to startNode.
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
            
        // With no moves left no path end remains, so the next Down may start anywhere.
        if (edgeStack.Count < 1 && activeNode != null) {
            activeNode.SetActive(false);
            activeNode = null;
        }

        return true;
    }

    /// <summary>
    /// Opens the info dialog with a confirm prompt. With no hints left, Yes is hidden and No is
    /// moved into its place; otherwise Yes spends a hint through PerformGetHint. Each shown button
    /// hides the dialog and destroys the prompt.
    /// </summary>
    public void GetHint(){
        GameObject p = Ui.GetCanvas ().Find("InfoDialog").gameObject;
        GameObject confirm = Instantiate (Resources.Load<GameObject> ("Prefabs/ConfirmHint"), p.transform);
        if (MyGameManager.instance.totalHints <= 0) {
            confirm.transform.Find ("Text").GetComponent<Text> ().text = Constant.NO_HINTS_MESSAGE;
            confirm.transform.Find ("Yes").gameObject.SetActive(false);
            Transform t = confirm.transform.Find ("No");
            t.gameObject.GetComponent<Button> ().onClick.AddListener (() => {
                p.SetActive (false);
                Destroy (confirm);
            });
            t.transform.GetComponent<RectTransform>().localPosition = new Vector3 (-4, -65, 0);
        } else {
            confirm.transform.Find ("Text").GetComponent<Text> ().text = "You have " + MyGameManager.instance.totalHints + " hints left";
            confirm.transform.Find ("Yes").gameObject.GetComponent<Button> ().onClick.AddListener (() => {
                PerformGetHint ();
                p.SetActive (false);
                Destroy (confirm);
            });
            confirm.transform.Find ("No").gameObject.GetComponent<Button> ().onClick.AddListener (() => {
                p.SetActive (false);
                Destroy (confirm);
            });
        }
        p.SetActive (true);
    }

    /// <summary>
    /// Spends one hint, saves the new count under the 'hints' player pref and blocks input. It
    /// searches for a full path from the current path end; if none exists, it undoes every move and
    /// then tries each node as a start in index order. On success the first steps are animated and
    /// applied through fillLine; otherwise input is released at once.
    /// </summary>
    public void PerformGetHint(){

        if (isShowingHint) {
            return;
        }

        //checking if hints are availbale
        if (MyGameManager.instance.totalHints <= 0) {
            return;
        }

        if (MyGameManager.instance.totalHints > 0)
        {
            MyGameManager.instance.totalHints-=1;
            PlayerPrefs.SetInt("hints",MyGameManager.instance.totalHints);
            Ui.UpdateTopBar();
            SoundManager.instance.PlaySound(SoundManager.Sound.ButtonPressed);
        }
        isShowingHint = true;
        

        bool bGotSolution = false;
        int numActivePos = -1;

        if (activeNode != null)
        {
            hintIdx.Clear();

            // The search edits a copy, so the live matrix changes only through fillLine; cloning
            // an int array copies its values.
            int[,] edgeSave = edge.Clone() as int[,];

            numActivePos = activeNode.position;
            bGotSolution = GetHint(numActivePos, totalWeight, edgeSave);

            // Undoing every move restores totalWeight and leaves activeNode null, which sends
            // control into the search from every node below.
            if (!bGotSolution)
            {
                while (UndoMove(true));
            }
        }

        if (activeNode == null)
        {
            hintIdx.Clear();

            int[,] edgeSave = edge.Clone() as int[,];

            bGotSolution = false;
            numActivePos = -1;

            // The first node index with a full path wins; hintIdx is empty after each failed try,
            // because every push is popped again.
            for (int i=0; i<numNode; ++i)
            {
                bGotSolution = GetHint(i, totalWeight, edgeSave);
                if (bGotSolution)
                {
                    numActivePos = i;
                    break;
                }
            }
        }


        if (bGotSolution && numActivePos >= 0)
        {
            // Stack ToArray lists the latest push first, so the last element is the first step of
            // the path.
            int[] hintList = hintIdx.ToArray();

            // Animates at most STEP_IN_HINTS steps; with 7 entries it covers indices 6 down to 3.
            int dest = (hintList.Length > Constant.STEP_IN_HINTS) ? hintList.Length - Constant.STEP_IN_HINTS : 0;

            Vector3 startpos = nodeList[numActivePos].transform.position;
            startpos[2] = -2;
            // startNode is set so that fillLine extends the path from where the hint begins.
            startNode = nodeList[numActivePos];
            GameObject hintHelperObj = Instantiate (hintHelper, startpos, Quaternion.identity);
            hintHelperObj.transform.parent = transform;
            var seq = DOTween.Sequence ();
            seq.SetDelay (0.3f);
            for (int i = hintList.Length - 1; i >= dest; --i) {
                Vector3 pos = nodeList [hintList [i]].transform.position;
                pos [2] = -2;
                seq.Append (hintHelperObj.transform.DOMove (pos, 1));
                // Declared inside the loop, so each callback captures its own node rather than the
                // last one.
                Node endNode = nodeList[hintList[i]];
                seq.AppendCallback (() => {
                    fillLine(endNode);
                });
            }    
            // When the tween ends, input is released, the helper is destroyed half a second later
            // and startNode is cleared so no drag continues.
            seq.OnComplete (() => {
                isShowingHint = false;
                Destroy (hintHelperObj, 0.5f);
                seq.Kill (false);
                startNode = null;
            });
            seq.Play ();
        } else {
            isShowingHint = false;
        }

    }

    /// <summary>
    /// Logs the node's position index.
    /// </summary>
    void test(Node a){
        Debug.Log (a.position);
    }

    /// <summary>
    /// Applies one hint step the same way MouseEvent applies an Entered move, but without the
    /// sound.
    /// </summary>
    void fillLine(Node endNode) {
        AddPasses(edge, startNode.position, endNode.position, -1);
        totalWeight -= 1;
        GameObject line = DrawLine (startNode, endNode);
        line.GetComponent<Edge> ().UpdateWeight (edge [startNode.position, endNode.position] + 1);
        edgeStack.Push (line.GetComponent<Edge> ());
        startNode = endNode;
        if (activeNode != null) {
            activeNode.SetActive (false);
        }
        activeNode = endNode;
        activeNode.SetActive (true);
        if (activeLine != null) {
            Destroy (activeLine);
            activeLine = DrawLine (startNode, startNode);
        }

        if (totalWeight <= 0) {
            LevelCompleted ();
        }
    }

    /// <summary>
    /// Depth-first search for a path that uses exactly numEdge more passes, starting at anPos.
    /// Neighbours are tried in index order; each step is pushed on hintIdx and consumed in edges,
    /// then undone on failure, so both are as they were whenever it returns false. Example: from
    /// node 0 with two-way passes 0-1 and 1-2 and numEdge 2, it pushes 1, skips the spent 1-0,
    /// pushes 2 and returns true.
    /// </summary>
    public bool GetHint(int anPos, int numEdge, int[,] edges)
    {
        if (numEdge == 0)
        {
            return true;
        }

        for (int i=0; i<numNode; ++i)
        {
            if (edges[anPos, i] > 0)
            {
                hintIdx.Push(i);

                AddPasses(edges, anPos, i, -1);
                bool bRet = GetHint(i, numEdge - 1, edges);
                if (bRet)
                {
                    return true;
                }
                hintIdx.Pop();
                AddPasses(edges, anPos, i, 1);
            }
        }

        return false;
    }

    /// <summary>
    /// Adds count passes from one node to the other. A two-way edge changes on the reverse side as
    /// well; a one-way edge leaves it, since it may be a one-way edge of its own.
    /// </summary>
    private void AddPasses(int[,] edges, int from, int to, int count)
    {
        edges[from, to] += count;
        if (!oneWay[from, to])
        {
            edges[to, from] += count;
        }
    }

    /// <summary>
    /// Called once from Awake on a new dictionary; Add would throw on a repeated key.
    /// </summary>
    private void setAnalyticsGameInfo(){
        gameInfo.Add("level_index",MyGameManager.instance.currentLevel);
        gameInfo.Add("GameNumber",MyGameManager.instance.currentGame);
    }

    /// <summary>
    /// Leaves the level: logs it as skipped, plays a sound, switches theme and returns to the game
    /// selection state.
    /// </summary>
    public void BackToSelecetGameBtn()
    {
        AnalyticsEvent.LevelSkip("GameScene", gameInfo);
        SoundManager.instance.PlaySound (SoundManager.Sound.ButtonPressed);
        MyGameManager.instance.ChangeTheme ();
		MyGameManager.instance.ChangeState (MyGameManager.State.SelectGame);
    }
}
