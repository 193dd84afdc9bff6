/*
 * Renders the best-of-series panel shown between matches. Show reads the active BestOfSeriesMode
 * from GameModeManager and writes the match-number and last-result labels. FillSeries turns the
 * mode's per-match winners into one dot per match. FillSeries is static and reads only the
 * singleton mode, so GameResultSubView reuses it on its own dot list.
 */
using System.Collections.Generic;
using TMPro;


public class BestOfSeriesSubView : SubView
{
    public List<MatchSerieDot> m_MatchSeries;

    public TextMeshProUGUI m_MatchResult;
    public TextMeshProUGUI m_NbMatch;

    private GameModeManager m_GameModeManager;

    protected override void Awake()
    {
        base.Awake();

        m_GameModeManager = SingletonMB<GameModeManager>.Instance;
    }

    public override void Show()
    {
        BestOfSeriesMode bestOfSeries = SingletonMB<GameModeManager>.Instance.GameMode as BestOfSeriesMode;
        int currentStep = bestOfSeries.GetCurrentStep();

        // After a draw the label reads one step further than GetCurrentStep reports, so a step of
        // 2 with a drawn last match is shown as match 3.
        if(bestOfSeries.GetLastResult() == MatchResult.Draw)
            currentStep += 1;

        FillSeries(ref m_MatchSeries);
        m_NbMatch.text = RunTimeLocalization.GetTranslation("Game_Match") + " " + (currentStep);
        m_MatchResult.text = RunTimeLocalization.GetMatchResult(bestOfSeries.GetLastResult());
        base.Show();
    }

    public static void FillSeries(ref List<MatchSerieDot> _MatchSeries)
    {
        BestOfSeriesMode bestOfSeries = SingletonMB<GameModeManager>.Instance.GameMode as BestOfSeriesMode;
        int playerCount = bestOfSeries.GetPlayerProgression();
        int enemyCount = bestOfSeries.GetEnemyProgression();

        int seriesCount = SingletonMB<GameModeManager>.Instance.ModeValue;
        // This is the number of wins for a majority. ModeValue 5 gives 5/2+1 = 3, and ModeValue 4
        // also gives 3, so the dot at index 2 is flagged as the deciding one and drawn big.
        int victoryCount = (seriesCount / 2) + 1;
        // Once a dot has been marked current, this stays true, so each call marks at most one dot.
        bool isColored = false;
        for (int i = 0; i < _MatchSeries.Count; i++)
        {
            bool isSuccess = i == victoryCount - 1;
            bool isCurrent = false;

            // Dots at or beyond ModeValue are hidden, so a list longer than the series shows only
            // ModeValue dots. m_SeriesWon must hold at least ModeValue entries.
            if (bestOfSeries != null && seriesCount > i)
            {
                MatchResult result = MatchResult.Draw;
                // A Team.A win maps to Success and a Team.B win to Defeat. Any other value stays
                // Draw, which marks the match as undecided.
                if (bestOfSeries.m_SeriesWon[i] == Team.A)
                    result = MatchResult.Success;
                else if (bestOfSeries.m_SeriesWon[i] == Team.B)
                    result = MatchResult.Defeat;

                // After a defeat, the first lost match in index order becomes current. After a
                // success, index PlayerProgression-1 does, so a progression of 2 marks index 1.
                if (!isColored)
                {
                    if (bestOfSeries.GetLastResult() == MatchResult.Defeat && result == MatchResult.Defeat)
                    {
                        isCurrent = true;
                        isColored = true;
                    }
                    else if (bestOfSeries.GetLastResult() == MatchResult.Success && i == (bestOfSeries.GetPlayerProgression() - 1))
                    {
                        isCurrent = true;
                        isColored = true;
                    }
                }

                // Undecided matches show black, decided ones yellow.
                _MatchSeries[i].m_VisualMode = result == MatchResult.Draw ? MatchSerieDot.EDisplayMode.BLACK : MatchSerieDot.EDisplayMode.YELLOW;
                _MatchSeries[i].Show(0, result, isSuccess, isCurrent);
                _MatchSeries[i].SetSize(isSuccess ? MatchSerieDot.ESize.BIG : MatchSerieDot.ESize.NORMAL);
            }
            else
            {
                _MatchSeries[i].Hide();
            }
        }
    }
}
