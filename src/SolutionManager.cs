/*
 * Runs the puzzle's solution check across every object tagged ConnectorsManager. Prepare must run
 * first, because it fills the array and the count that every other method reads. Check makes
 * ordered passes over all managers: reset, count connections, mark close-killers as unclosable,
 * then highlight each manager by whether it is in a closed pattern. IsWin counts the closed
 * managers and compares that number with the total.
 */
using UnityEngine;

public class SolutionManager : MonoBehaviour
{

    public GameObject[] connectorManagers;
    int numberOfConnectors;
    int numberOfConnectorsSolved;

    void Awake()
    {

    }

    public void Prepare()
    {
        // Only active objects with this tag are found, and the count is fixed here and never
        // refreshed.
        connectorManagers = GameObject.FindGameObjectsWithTag("ConnectorsManager");
        numberOfConnectors = connectorManagers.Length;
    }

    public void ResetEdges()
    {

        for (int i = 0; i < connectorManagers.Length; i++)
        {
            connectorManagers[i].GetComponent<ConnectorsManager>().SetOnEdge(false);

        }

    }

    public void Check()
    {

        //reset to prepare for all openings
        for (int i = 0; i < connectorManagers.Length; i++)
        {

            connectorManagers[i].GetComponent<ConnectorsManager>().ResetCheck();

        }

        // MAKE AAACTUAL CHECK
        for (int j = 0; j < connectorManagers.Length; j++)
        {

            // Runs only after every manager has been reset, so no count sees state left over from
            // the previous check.
            connectorManagers[j].GetComponent<ConnectorsManager>().CheckNumberOfConnections();

        }

        for (int j = 0; j < connectorManagers.Length; j++)
        {

            // This is a separate pass, so every manager's connection count is complete before any
            // manager is marked unclosable.
            if (connectorManagers[j].GetComponent<ConnectorsManager>().IsPotentialCloseKiller())
            {
                connectorManagers[j].GetComponent<ConnectorsManager>().ConnectionsCantBeClosed();
            }



        }





        //  FINAL CHECK
        for (int j = 0; j < connectorManagers.Length; j++)
        {

            if (connectorManagers[j].GetComponent<ConnectorsManager>().IsInClosedPattern())
            {
                connectorManagers[j].GetComponent<ConnectorsManager>().HighlightConnected(true);
            }
            else
            {
                connectorManagers[j].GetComponent<ConnectorsManager>().HighlightConnected(false);
            }






        }
    }

    public void UnHiglightUnconnected()
    {

        for (int j = 0; j < connectorManagers.Length; j++)
        {

            if (connectorManagers[j].GetComponent<ConnectorsManager>().IsInClosedPattern())
            {
                connectorManagers[j].GetComponent<ConnectorsManager>().HighlightConnected(true);
            }
            else
            {
                connectorManagers[j].GetComponent<ConnectorsManager>().HighlightConnected(false);
            }
        }
    }

    public bool IsWin()
    {
        // Reset on each call, so getNumberOfConnected reports the result of the last IsWin call;
        // before any IsWin call it stays 0.
        numberOfConnectorsSolved = 0;
        for (int j = 0; j < connectorManagers.Length; j++)
        {

            if (connectorManagers[j].GetComponent<ConnectorsManager>().IsInClosedPattern())
            {
                numberOfConnectorsSolved++;
            }
        }

        // With no managers found, 0 equals 0, so IsWin returns true.
        if (numberOfConnectorsSolved == numberOfConnectors)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public int getNumberOfConnectors()
    {
        return numberOfConnectors;
    }

    public int getNumberOfConnected()
    {
        return numberOfConnectorsSolved;
    }
}
