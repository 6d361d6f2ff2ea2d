using UnityEngine;

/// <summary>
/// Holds the game's canvases and starts the round when the countdown ends.
/// </summary>
public class CanvasController : MonoBehaviour
{
    public static CanvasController instant;

    public GameObject Splash_Can, Loading_Can, playArea_Can, Ball_Skin_Can, Time_out_Can, loadING_black_Can;

    // True while a round runs; the time-out sets it false.
    public bool canvasState;

    void Awake()
    {
        instant = this;
    }

    public void OnPlayGame()
    {
        canvasState = true;
        ballControl.insta.StartPlayerGame();
        for (int i = 0; i < tmpSet.inst.Ai.Length; i++)
        {
            tmpSet.inst.Ai[i].GetComponent<AiBehave>().StartGame();
        }
    }

    /// <summary>
    /// The ball takes no steering while the player is knocked out.
    /// </summary>
    public void ORDER(bool knockedOut)
    {
        ballControl.insta.state = !knockedOut;
    }
}
