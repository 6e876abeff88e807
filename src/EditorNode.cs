/*
 * A clickable grid point. It forwards its mouse down, up and enter callbacks to the board's
 * MouseEvent and holds its index, column, row and a selectable flag set by Init. It also shows or
 * hides a highlight animation as a child object.
 */
using UnityEngine;

public class EditorNode : MonoBehaviour {

    /// <summary>
    /// Index into the board's nodeList; the board compares these values to tell nodes apart and to
    /// name edge ends.
    /// </summary>
    public int position;

    private bool active;
    private EditorBoard gameBoard;
    private bool selection;
    public GameObject animPrefab;
    GameObject animObject;

    public int column;
    public int row;

    void Start()
    {
    }

    public void Init(int pos, EditorBoard board, bool selected)
    {
        position = pos;
        gameBoard = board;
        selection = selected;
    }

    /// <summary>
    /// Turning on replaces any existing animation with a new one at z 1, behind the node. A looping
    /// request passes -1 to StartAnim, otherwise 1. Turning off destroys the animation.
    /// </summary>
    public void SetActive(bool a, bool animateLoop = true)
    {
        active = a;
        if (active)
        {
            if (animObject != null)
            {
                Destroy(animObject);
                animObject = null;
            }
            if (animObject == null)
            {
                animObject = Instantiate(animPrefab, new Vector3(transform.position.x, transform.position.y, 1), Quaternion.identity);
                animObject.transform.parent = transform;
                animObject.GetComponent<NodeAnimation>().StartAnim(animateLoop ? -1 : 1);
            }
        }
        else
        {
            if (animObject != null)
            {
                Destroy(animObject);
                animObject = null;
            }
        }
    }

    /// <summary>
    /// Unity sends these callbacks only to objects with a collider, and Init must run first so that
    /// gameBoard is set.
    /// </summary>
    void OnMouseDown()
    {
        gameBoard.MouseEvent(EditorBoard.MouseEventType.Down, this);
    }

    void OnMouseUp()
    {
        gameBoard.MouseEvent(EditorBoard.MouseEventType.Up, this);
    }

    void OnMouseEnter()
    {
        gameBoard.MouseEvent(EditorBoard.MouseEventType.Entered, this);
    }

    public bool isSelected()
    {
        return selection;
    }

    public void setColumnRow(int _column, int _row)
    {
        column = _column;
        row = _row;
    }

    public int getColumn()
    {
        return column;
    }

    public int getRow()
    {
        return row;
    }

}
