/*
 * Builds a walkability grid from every object tagged TILEMAP_FLAG and answers tile queries and
 * shortest-path directions over it. getNavAt shifts world coordinates into grid space. The first
 * time a goal is asked for, it runs a breadth-first search from that goal, storing for each
 * reachable tile the unit step toward it. Results stay cached per goal until resetNavMap clears
 * them.
 */
using UnityEngine;
using System.Collections.Generic;
using Vector2 = UnityEngine.Vector2;

[System.Serializable]
public class TileMap : MonoBehaviour
{
    [System.NonSerializedAttribute]
    public static TileMap _this;

    /// <summary>
    /// Row-major grid indexed x + y * width in grid coordinates; true marks a tagged tile.
    /// </summary>
    private bool[] map;
    /// <summary>
    /// One width*height block per goal tile, each holding a step for every tile, so a 3x2 map needs
    /// 36 entries. Zero means no step: the goal itself, an unreachable tile, or a goal not yet
    /// computed.
    /// </summary>
    private Vector2[] navMap;
    /// <summary>
    /// Per goal tile, whether its block in navMap has been filled.
    /// </summary>
    private bool[] navCalc;

    private int width;
    private int height;

    private int offsetX;
    private int offsetY;

    //===================
    //=== Mono-specific
    //===================
    public virtual void Awake()
    {
        // _this is set first so other components can reach the map. The scene needs at least one
        // TILEMAP_FLAG object, since the bounds start from the first one.
        _this = this;

        /* FIND (COUNT AND 'BOUND') TILES USING FEATURE TAG */
        GameObject[] posList = GameObject.FindGameObjectsWithTag("TILEMAP_FLAG");

        //== Absolutes
        float minX = posList[0].transform.position.x;	//assume w/e 1st pos is lowest/highest
        float maxX = minX;								//this fixes a height/width=0 issue
        float minY = posList[0].transform.position.y;
        float maxY = minY;
        //== Iteration
        foreach (GameObject pos in posList)
        {
            Vector3 position = pos.transform.position;

            if (position.x < minX)
                minX = position.x;
            else if (position.x > maxX)
                maxX = position.x;

            if (position.y < minY)
                minY = position.y;
            else if (position.y > maxY)
                maxY = position.y;
        }
        //== Width/Height
        offsetX = (int)(-minX);
        offsetY = (int)(-minY);
        // Tiles at x from -2 to 3 give offsetX 2 and width 6, so x -2 maps to column 0 and x 3 to
        // column 5. Positions are taken to lie on whole numbers.
        width = (int)(maxX + 1 - minX);
        height = (int)(maxY + 1 - minY);

        /* INITIALIZE MAP ARRAY (AND SET ALL TO FALSE) */
        map = new bool[width * height];
        for (int i = 0; i < map.Length; i++)
            map[i] = false;

        /* FILL MAP ARRAY WITH POSITIONS OF TILEMAP TAGS */
        foreach (GameObject pos in posList)
        {
            map[(int)(pos.transform.position.x + offsetX + (pos.transform.position.y + offsetY) * width)] = true;
        }

        /* INITIALIZE NAVMAP ARRAY AND NAVCALC ARRAY*/
        navMap = new Vector2[width * height * width * height];
        navCalc = new bool[width * height];
        resetNavMap();
    }

    public virtual bool getTileAt(int x, int y)
    {
        x += offsetX;
        y += offsetY;

        // Outside the bounding box the answer is false rather than an index error.
        if (x < width && x >= 0 && y < height && y >= 0)
            return map[x + y * width];
        else
            return false;
    }

    public virtual Vector2 getOffset()
    {
        return new Vector2(offsetX, offsetY);
    }

    public virtual bool[] getMap()
    {
        return map;
    }

    public virtual int getWidth()
    {
        return width;
    }

    public virtual int getHeight()
    {
        return height;
    }

    //===================
    //== Pathfinding ==
    //===================
    public virtual Vector2 getNavAt(int goalX, int goalY, int posX, int posY)
    {
        goalX += offsetX;
        goalY += offsetY;
        posX += offsetX;
        posY += offsetY;

        if (!navCalc[goalX + goalY * width])
            calcNavMap(goalX, goalY);
        // The goal's block starts at goal index * width * height, and the tile's own index is
        // added within it.
        return navMap[(goalX + goalY * width) * width * height + posX + posY * width];
    }

    public virtual void resetNavMap()
    {
        for (int i = 0; i < navMap.Length; i++)
            navMap[i] = Vector2.zero;

        for (int i = 0; i < navCalc.Length; i++)
            navCalc[i] = false;
    }

    public virtual void calcNavMap(int goalX, int goalY)
    {
        //Calculate from the ending point
        int index = goalX + goalY * width;

        // A goal on an untagged tile computes nothing and stays unmarked, so queries for it return
        // zero.
        if (map[index])
        {
            navCalc[index] = true;
            int offset = index * width * height;


            List<Vector2> currentStep = new List<Vector2>();
            currentStep.Add(new Vector2(goalX, goalY));
            // Each pass grows the frontier by one step. A tile is claimed the first time it is
            // reached, which is along a shortest path. It stores pos - newPos, the step back
            // toward the goal: goal (2,1) gives its left neighbour (1,1) the step (1,0). A claimed
            // step is never zero, so zero marks an unclaimed tile.
            while (currentStep.Count != 0)
            {
                List<Vector2> prevStep = currentStep;
                currentStep = new List<Vector2>();

                foreach (Vector2 pos in prevStep)
                {
                    //right
                    if (pos.x + 1 < width && map[(int)(pos.x + 1 + pos.y * width)])
                    {
                        Vector2 newPos = new Vector2(pos.x + 1, pos.y);

                        if (navMap[(int)(offset + newPos.x + newPos.y * width)] == Vector2.zero)
                        {
                            navMap[(int)(offset + newPos.x + newPos.y * width)] = pos - newPos;
                            currentStep.Add(newPos);
                        }
                    }
                    //up
                    if (pos.y + 1 < height && map[(int)(pos.x + (pos.y + 1) * width)])
                    {
                        Vector2 newPos = new Vector2(pos.x, pos.y + 1);


                        if (navMap[(int)(offset + newPos.x + newPos.y * width)] == Vector2.zero)
                        {
                            navMap[(int)(offset + newPos.x + newPos.y * width)] = pos - newPos;
                            currentStep.Add(newPos);
                        }
                    }
                    //left
                    if (pos.x - 1 >= 0 && map[(int)(pos.x - 1 + pos.y * width)])
                    {
                        Vector2 newPos = new Vector2(pos.x - 1, pos.y);




                        if (navMap[(int)(offset + newPos.x + newPos.y * width)] == Vector2.zero)
                        {
                            navMap[(int)(offset + newPos.x + newPos.y * width)] = pos - newPos;
                            currentStep.Add(newPos);
                        }
                    }
                    //down
                    if (pos.y - 1 >= 0 && map[(int)(pos.x + (pos.y - 1) * width)])
                    {
                        Vector2 newPos = new Vector2(pos.x, pos.y - 1);


                        if (navMap[(int)(offset + newPos.x + newPos.y * width)] == Vector2.zero)
                        {
                            navMap[(int)(offset + newPos.x + newPos.y * width)] = pos - newPos;
                            currentStep.Add(newPos);
                        }
                    }
                }
            }
            // A neighbour claims the goal tile during the search, so it is reset to zero here to
            // mean already arrived.
            navMap[offset + index] = Vector2.zero;
        }
    }

    public virtual void Main()
    {
    }
}
