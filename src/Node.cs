using UnityEngine;

public class Node : MonoBehaviour {

    /// <summary>
    /// Index of this node in its board's nodeList and edge matrix.
    /// </summary>
    public int position;

    public GameObject animPrefab;
    GameObject animObject;

    // At most one of the two is set; BoardBak2's nodes report to neither.
    private Board board;
    private Board2 board2;

    public void Init(int pos, Board board)
    {
        position = pos;
        this.board = board;
        if (board != null)
        {
            GetComponent<SpriteRenderer>().color = MyGameManager.instance.activeTheme.NodeColor;
        }
    }

    /// <summary>
    /// For Board2, which parents the node to itself before this call.
    /// </summary>
    public void Init(int pos)
    {
        position = pos;
        board2 = GetComponentInParent<Board2>();
    }

    public void SetActive(bool a, bool animateLoop = true)
    {
        // Any running animation is removed first, so a node never holds more than one.
        if (animObject != null)
        {
            Destroy(animObject);
            animObject = null;
        }
        if (a)
        {
            animObject = Instantiate(animPrefab, new Vector3(transform.position.x, transform.position.y, 1), Quaternion.identity);
            animObject.transform.parent = transform;
            // -1 loops the animation; 1 plays it once.
            animObject.GetComponent<NodeAnimation>().StartAnim(animateLoop ? -1 : 1);
        }
    }

    void OnMouseDown()
    {
        Report(Board.MouseEventType.Down);
    }

    void OnMouseUp()
    {
        Report(Board.MouseEventType.Up);
    }

    void OnMouseEnter()
    {
        Report(Board.MouseEventType.Entered);
    }

    // Board2's event types have the same members in the same order as Board's.
    void Report(Board.MouseEventType ev)
    {
        if (board != null)
        {
            board.MouseEvent(ev, this);
        }
        else if (board2 != null)
        {
            board2.MouseEvent((Board2.MouseEventType)ev, this);
        }
    }
}
