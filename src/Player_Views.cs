/*
 * Keyboard-driven view cycler. Each right-arrow press advances a private state through its five
 * values in declaration order, wrapping back to MAIN_MENU. Each step hides the view shown by the
 * previous step and shows the next one, and the level, best score and start time are updated along
 * the way.
 */
using UnityEngine;
using Dalmevan.LevelViews;


public class Player_Views : MonoBehaviour
{
    private enum State
    {
        MAIN_MENU,
        GAME,
        SUCCESS,
        FAILURE,
        SUCCESSSTARS
    }

    private State m_State;
    private int m_Level;
    private int m_BestScore;
    private float m_StartTime;


	// Use this for initialization
	private void Start ()
	{
	    m_State = State.MAIN_MENU;
	    m_Level = 1;
	    m_BestScore = 100;
	}

    // Update is called once per frame
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            // Wraps modulo SUCCESSSTARS+1 = 5, so from SUCCESSSTARS (4) the next value is 5 % 5 =
            // 0, MAIN_MENU.
            m_State = (State)(((int)(m_State + 1)) % ((int)State.SUCCESSSTARS + 1));
            switch (m_State)
            {
                case State.MAIN_MENU:
                    // Each return to the menu raises the level by 1 and the best score by 100:
                    // starting from 1 and 100, one full cycle gives 2 and 200.
                    m_Level++;
                    m_BestScore += 100;
                    // Every case hides the view the preceding state showed, so this only stays
                    // consistent while states are visited strictly in order.
                    SingletonMB<SuccessStarsView>.Instance.Hide();
                    SingletonMB<MainMenuView>.Instance.Show();
                    break;
                case State.GAME:
                    m_StartTime = Time.time;
                    SingletonMB<MainMenuView>.Instance.Hide();
                    SingletonMB<ProgressionView>.Instance.Show();
                    break;
                case State.SUCCESS:
                     SingletonMB<ProgressionView>.Instance.Hide();
                    SingletonMB<SuccessView>.Instance.Show();
                    break;
                case State.FAILURE:
                    SingletonMB<SuccessView>.Instance.Hide();
                   SingletonMB<FailureView>.Instance.Show();
                    break;
                case State.SUCCESSSTARS:
                    SingletonMB<FailureView>.Instance.Hide();
                    SingletonMB<SuccessStarsView>.Instance.Show(3);
                    break;
            }
        }
            
    }
}
