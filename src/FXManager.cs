/*
 * Drives Unity's global time scale and physics step: each game phase sets its own pace, and a
 * human player's shockwave starts a short slow-motion ramp back to full speed. Every phase change
 * first stops any running ramp before applying its own pace.
 */
using System.Collections;
using UnityEngine;

public class FXManager : SingletonMB<FXManager>
{
    [SerializeField, Header("FX Prefabs")]
    private GameObject m_FxShockWavePrefab;

    private Ball m_Ball;
    private FSMManager m_FsmManager;

    /// <summary>
    /// Physics step used on phase changes; slow phases multiply it by timeScale, so physics still
    /// runs the same number of steps per real second.
    /// </summary>
    private static float s_BaseFixedDeltaTime = 0.038f;

    private void Awake()
    {
        m_Ball = SingletonMB<Ball>.Instance;
        m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;
    }

    private void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        StopAllCoroutines();
        switch (_Gamephase)
        {
            case GamePhase.MAIN_MENU:
                Time.timeScale = 1;
                Time.fixedDeltaTime = s_BaseFixedDeltaTime;
                break;
            case GamePhase.KICKOFF:
                Time.timeScale = 1;
                Time.fixedDeltaTime = s_BaseFixedDeltaTime;
                break;
            case GamePhase.TOUCHDOWN:
                Time.timeScale = Constants.Camera.SlowMotion.c_SpeedTime;
                Time.fixedDeltaTime = s_BaseFixedDeltaTime * Time.timeScale;
                break;
            case GamePhase.OVERTIME:
                Time.timeScale = Constants.Camera.SlowMotion.c_SpeedTime;
                Time.fixedDeltaTime = s_BaseFixedDeltaTime * Time.timeScale;
                break;
            case GamePhase.ENDTIME:
                Time.timeScale = Constants.Camera.SlowMotion.c_SpeedTime;
                Time.fixedDeltaTime = s_BaseFixedDeltaTime * Time.timeScale;
                break;
            case GamePhase.GAME_MODE_BREAK:
                Time.timeScale = Constants.Camera.SlowMotion.c_SpeedTime;
                Time.fixedDeltaTime = s_BaseFixedDeltaTime * Time.timeScale;
                break;
            case GamePhase.EXTRATIME:
                // A time scale of zero freezes game time and physics for these phases, while the
                // physics step goes back to its base value.
                Time.timeScale = 0;
                Time.fixedDeltaTime = s_BaseFixedDeltaTime;
                break;
            case GamePhase.SUCCESS:
                Time.timeScale = 0;
                Time.fixedDeltaTime = s_BaseFixedDeltaTime;
                break;
            case GamePhase.FAILURE:
                Time.timeScale = 0;
                Time.fixedDeltaTime = s_BaseFixedDeltaTime;
                break;
            default:
                // A slow-motion ramp stopped above ends at normal speed, as it would have.
                if (Time.timeScale > 0 && Time.timeScale < 1)
                {
                    Time.timeScale = 1;
                    Time.fixedDeltaTime = 0.02f;
                }
                break;
        }
    }

    public void ShockWave(Transform _Target, float _Radius, PlayerType _PlayerType)
    {
        GameObject lFx = Instantiate(m_FxShockWavePrefab, _Target.transform.position, Quaternion.identity);
        // Only a human player's shockwave slows time; for other players the effect just spawns.
        if (_PlayerType == PlayerType.Human)
        {
            SlowTime(0.2f);
        }
    }

    #region Slowtime Controller
    public void SlowTime(float _Duration)
    {
        // A new request restarts the ramp from the slowest speed instead of stacking ramps.
        StopAllCoroutines();
        StartCoroutine(SlowTimeFlow(_Duration));
    }

    public IEnumerator SlowTimeFlow(float _Duration)
    {
        Time.timeScale = Constants.Camera.SlowMotion.c_SpeedTime;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        // Each step adds 0.1 to the scale and waits _Duration / 10 real seconds, so the slowdown
        // does not stretch the wait; starting from 0.5 with _Duration 0.2, this takes about five
        // waits of 0.02 seconds, give or take one from float rounding.
        while (Time.timeScale < 1)
        {
            Time.timeScale += 0.1f;
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
            yield return new WaitForSecondsRealtime(_Duration / 10f);
        }
        // Snaps to exactly 1, because the repeated 0.1 steps can stop slightly above it.
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
        yield return null;
    }
    #endregion
}
