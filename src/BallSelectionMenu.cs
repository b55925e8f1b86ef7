/*
 * Holds the selected ball index as a static property. Its setter clamps the index to the balls
 * array, makes that ball GameController's currentBall, stores it in GameSettings and raises
 * onBallChanged. Start restores the stored index and then has the scroller snap to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallSelectionMenu : MonoBehaviour {

    /// <summary>
    /// Shared by all instances; BallScroll reads and writes it through SelectedBall.
    /// </summary>
    static int selectedBall = 0;

    public BallScroll bScroll;

    public delegate void OnBallChangedDelegate();
    public static event OnBallChangedDelegate onBallChanged;

    public static int SelectedBall
    {
        get
        {
            return selectedBall;
        }
        set
        {
            if(value < 0)
            {
                selectedBall = 0;
            }
            else if(value > GameController.gameController.balls.Length - 1)
            {
                selectedBall = GameController.gameController.balls.Length - 1;
            }
            else
            {
                selectedBall = value;
            }

            
            GameController.gameController.currentBall = GameController.gameController.balls[selectedBall];

            GameSettings.SelectedBall = selectedBall;

            // Subscribers run only after currentBall and GameSettings already hold the new ball.
            if (onBallChanged != null)
            {
                onBallChanged();
            }
        }
    }

	void Start () 
	{
        // Must run before ChangeTargetPos, which reads SelectedBall to place the target.
        SelectedBall = GameSettings.SelectedBall;
        bScroll.ChangeTargetPos();

    }


}
