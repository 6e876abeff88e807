/*
 * Holds a grid width and height and a dummy-node object; Start loops over every cell without
 * acting on any.
 */
using UnityEngine;

public class LevelGrid : MonoBehaviour
{

    public int width;
    public int height;
    public GameObject gridDummyNodes;

    void Start()
    {
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {

            }
        }
    }
}
