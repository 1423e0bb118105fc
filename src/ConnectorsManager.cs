/*
 * Works out which tiles lie in a closed pattern. Each tile gathers its Connector children once, in
 * Awake; a check then needs ResetCheck on every tile before CheckNumberOfConnections on every
 * tile, because joined only grows. That pass records each other tile with a connector within 0.1
 * units of one of this tile's, and marks an open end when any connector meets none.
 * ConnectionsCantBeClosed then spreads the spoiled flag along the joined links, and
 * IsInClosedPattern reads it back.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a tile. Its connectors are its children named Connector; two tiles are joined where
/// connectors of each stand at the same place. A connector that meets nothing leaves the tile, and
/// every tile joined to it however far along, out of a closed pattern.
/// </summary>
public class ConnectorsManager : MonoBehaviour
{

    List<Transform> connectors = new List<Transform>();
    List<ConnectorsManager> joined = new List<ConnectorsManager>();
    bool openEnd;
    bool cantBeClosed;
    bool onEdge;

    void Awake()
    {
        // Covers the tile's own transform and its descendants at any depth, so a connector added
        // after Awake is never seen.
        foreach (Transform t in gameObject.GetComponentsInChildren<Transform>())
        {
            if (t.name == "Connector")
            {
                connectors.Add(t);
            }
        }
    }

    public void SetOnEdge(bool b)
    {
        onEdge = b;
    }

    public void ResetCheck()
    {
        joined.Clear();
        openEnd = false;
        cantBeClosed = false;
    }

    public void CheckNumberOfConnections()
    {
        GameObject[] tiles = GameObject.FindGameObjectsWithTag("ConnectorsManager");
        foreach (Transform connector in connectors)
        {
            bool met = false;
            foreach (GameObject tile in tiles)
            {
                ConnectorsManager other = tile.GetComponent<ConnectorsManager>();
                if (other == this)
                {
                    continue;
                }

                foreach (Transform otherConnector in other.connectors)
                {
                    // Neighbours one unit apart meet at their shared edge: tiles at x 0 and x 1,
                    // with connectors half a unit east and west, both have one at (0.5, 0, 0),
                    // which gives distance 0.
                    if ((otherConnector.position - connector.position).magnitude < 0.1f)
                    {
                        met = true;
                        if (!joined.Contains(other))
                        {
                            joined.Add(other);
                        }
                    }
                }
            }

            if (!met)
            {
                openEnd = true;
            }
        }
    }

    public bool IsPotentialCloseKiller()
    {
        return openEnd;
    }

    public void ConnectionsCantBeClosed()
    {
        // The flag also serves as a visited mark, so the recursion stops where joined links loop
        // back.
        if (cantBeClosed)
        {
            return;
        }
        cantBeClosed = true;
        foreach (ConnectorsManager other in joined)
        {
            other.ConnectionsCantBeClosed();
        }
    }

    public bool IsInClosedPattern()
    {
        return !cantBeClosed;
    }

    public void HighlightConnected(bool b)
    {
        if (b)
        {
            GetComponent<TileLook>().HighlightAvailable();
        }
        else
        {
            GetComponent<TileLook>().HighlightOff();
        }
    }
}
