using UnityEngine;

/// <summary>
/// Hands a pressed piece the mouse until it is let go, keeps the UI blocked while a piece turns and
/// checks the board after each turn.
/// </summary>
public class GameManager : MonoBehaviour
{

    public soundSwitch soundButton;
    SolutionManager solutionManager;
    SurfaceRotate picked;
    bool blockUi;

    void Start()
    {
        solutionManager = GetComponent<SolutionManager>();
        solutionManager.Prepare();
        soundButton.TurnOn(true);
        FinalCheck();
    }

    public void Pick(SurfaceRotate piece)
    {
        if (blockUi)
        {
            return;
        }
        blockUi = true;
        picked = piece;
        picked.MouseDown();
    }

    void Update()
    {
        if (picked == null)
        {
            return;
        }

        if (Input.GetMouseButton(0))
        {
            picked.MouseHeld();
        }
        else
        {
            // The piece's UnblockUI frees the UI once it has snapped.
            picked.Snap();
            picked = null;
        }
    }

    public void SetBlockUi(bool b)
    {
        blockUi = b;
    }

    public void FinalCheck()
    {
        solutionManager.Check();

        if (solutionManager.IsWin())
        {
            Debug.Log("Solved");
        }
        else
        {
            Debug.Log("Connected " + solutionManager.getNumberOfConnected() + " of " + solutionManager.getNumberOfConnectors());
        }
    }
}
