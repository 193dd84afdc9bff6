/*
 * Shows the between-match screen of a streak mode: Show reads the active game mode as a
 * TouchdownStreakMode, writes the match number and localized result, and shows the fail panel and
 * countdown button only after a defeat. The static FillSeries lays out one dot per match up to
 * ModeValue and slides a cursor from the last step's dot to the current one. Hide hides the video
 * that Show moved, for the same cohort check.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class WinStreakSubView : SubView
{
	private int m_CurrentMatch = 1;

	public List<MatchSerieDot> m_MatchSeries;

	public Image m_Cursor;

	public TextMeshProUGUI m_NbMatch;

	public TextMeshProUGUI m_MatchResult;

	public RVButton m_RVButton;

	public GameObject m_FailGameObject;

	private GameModeManager m_GameModeManager;

	protected override void Awake()
	{
		base.Awake();
		m_GameModeManager = SingletonMB<GameModeManager>.Instance;
	}

	public override void Show()
	{
		if (DalmevanSauce.GetPlayerCohort() == "With_AB_DalmevanVideo")
		{
			DalmevanVideo.MoveFrame(68f, 30f, trueScale: false);
		}
		TouchdownStreakMode touchdownStreakMode = SingletonMB<GameModeManager>.Instance.GameMode as TouchdownStreakMode;
		// The displayed number is one past the last streak, so a last streak of 2 shows "Match 3".
		int matchNumber = touchdownStreakMode.m_LastStreak + 1;
		FillSeries(ref m_MatchSeries, m_Cursor);
		MatchResult lastResult = touchdownStreakMode.GetLastResult();
		m_NbMatch.text = RunTimeLocalization.GetTranslation("Game_Match") + " " + matchNumber;
		m_MatchResult.text = RunTimeLocalization.GetMatchResult(lastResult);
		m_FailGameObject.SetActive(lastResult == MatchResult.Defeat);
		m_RVButton.gameObject.SetActive(lastResult == MatchResult.Defeat);
		if (lastResult == MatchResult.Defeat)
		{
			m_RVButton.StartCountDownAnimation();
		}
		base.Show();
	}

	public override void Hide()
	{
		base.Hide();
		if (DalmevanSauce.GetPlayerCohort() == "With_AB_DalmevanVideo")
		{
			DalmevanVideo.HideVideo();
		}
	}

	public static void FillSeries(ref List<MatchSerieDot> _MatchSeries, Image _Cursor)
	{
		TouchdownStreakMode touchdownStreakMode = SingletonMB<GameModeManager>.Instance.GameMode as TouchdownStreakMode;
		int currentStep = touchdownStreakMode.GetCurrentStep();
		int mostAdvancedStep = touchdownStreakMode.GetMostAdvancedStep();
		int modeValue = SingletonMB<GameModeManager>.Instance.ModeValue;
		Vector3 position = _Cursor.rectTransform.position;
		// Clamping keeps both indices inside the dot list; with 5 dots a step of 7 maps to index
		// 4.
		int lastIndex = Mathf.Clamp(touchdownStreakMode.GetLastStep(), 0, _MatchSeries.Count - 1);
		int currentIndex = Mathf.Clamp(currentStep, 0, _MatchSeries.Count - 1);
		// The cursor is first snapped to the last step's dot, then after 0.8 s eases over 0.6 s to
		// the current dot, ignoring time scale.
		position.y = _MatchSeries[lastIndex].RectTransform.position.y;
		_Cursor.rectTransform.position = position;
		_Cursor.rectTransform.DOMoveY(_MatchSeries[currentIndex].RectTransform.position.y, 0.6f).SetDelay(0.8f).SetUpdate(UpdateType.Normal, isIndependentUpdate: true)
			.SetEase(Ease.InOutElastic);
		for (int i = 0; i < _MatchSeries.Count; i++)
		{
			bool isFinalMatch = i == modeValue - 1;
			bool isLastStep = i == touchdownStreakMode.GetLastStep();
			// After a lost game, the current step's dot counts as recovered and fades in as a
			// success, unless it is also the last step.
			bool isRecovered = i == currentStep && touchdownStreakMode.LastGameWasLost && !isLastStep;
			if (touchdownStreakMode != null && modeValue > i)
			{
				MatchResult matchResult = MatchResult.Draw;
				if (i < currentStep || isRecovered)
				{
					matchResult = MatchResult.Success;
				}
				_MatchSeries[i].m_VisualMode = (currentIndex == i) ? MatchSerieDot.EDisplayMode.YELLOW : MatchSerieDot.EDisplayMode.BLACK;
				// Dots past the current step but already reached earlier are shown as defeats;
				// earlier dots are successes, the rest draws.
				if (i > currentStep && i <= mostAdvancedStep)
				{
					_MatchSeries[i].Show(i + 1, MatchResult.Defeat, isFinalMatch, isLastStep);
				}
				else
				{
					_MatchSeries[i].Show(i + 1, matchResult, isFinalMatch, isLastStep);
					if (isRecovered)
					{
						_MatchSeries[i].FadeSuccess(i + 1);
					}
				}
			}
			else
			{
				// Dots beyond ModeValue matches are hidden.
				_MatchSeries[i].Hide();
			}
		}
	}
}
