/// <summary>
/// The tournament's state. Nothing in this version enters a tournament.
/// </summary>
public class TournamentManager : SingletonMB<TournamentManager>
{
    public enum TOURNAMENT_STATES
    {
        NOT_IN_TOURNAMENT,
    }

    public TOURNAMENT_STATES m_State = TOURNAMENT_STATES.NOT_IN_TOURNAMENT;

    public bool IsOver()
    {
        return m_State == TOURNAMENT_STATES.NOT_IN_TOURNAMENT;
    }
}
