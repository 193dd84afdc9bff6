using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Builds both teams when a match starts (GAME) and keeps their players. Team A is the user's,
/// led by the user on attacker 0, and spawns on the z &lt; 0 half.
/// Runs before InventoryManager (-10), so the teams exist when the other GAME listeners read them.
/// </summary>
[DefaultExecutionOrder(-20)]
public class PlayerManager : SingletonMB<PlayerManager>
{
    /// <summary>
    /// Distance from the centre line of the first row of the formation, and between rows.
    /// </summary>
    private const float c_FirstRowDistance = 100f;
    private const float c_RowSpacing = 150f;
    /// <summary>
    /// x of each place in a row of three; the first place, in the middle, is the leader's.
    /// </summary>
    private static readonly float[] s_RowPlaces = { 0f, -150f, 150f };

    public static List<string> NamesPool = new List<string>
    {
        "Adam", "Alex", "Ben", "Chris", "Dan", "Eric", "Frank", "Gary", "Hugo", "Ian",
        "Jack", "Kevin", "Leo", "Max", "Nick", "Oscar", "Paul", "Ryan", "Sam", "Tom",
    };

    public UnityAction OnTeamCreated = () => { };
    public UnityAction<Player> OnUserCreated = (Player _User) => { };

    public TeamInfos m_TeamAInfos;
    public TeamInfos m_TeamBInfos;

    /// <summary>
    /// Every player is made from this prefab, then given its controller.
    /// </summary>
    [SerializeField]
    private GameObject m_PlayerPrefab;

    /// <summary>
    /// Picks team B; its TeamRandomizer generates team A.
    /// </summary>
    [SerializeField]
    private TeamGenerator m_TeamGenerator;

    private readonly List<Player> m_Players = new List<Player>();
    private readonly List<Player> m_TeamAPlayers = new List<Player>();
    private readonly List<Player> m_TeamBPlayers = new List<Player>();
    private Player m_User;
    private TeamData m_TeamBData;
    private bool m_KickedOff;

    public Player User
    {
        get { return m_User; }
    }

    private void Awake()
    {
        SingletonMB<FSMManager>.Instance.onGamePhaseChanged += OnGamePhaseChanged;
    }

    private void OnGamePhaseChanged(GamePhase _GamePhase)
    {
        if (_GamePhase == GamePhase.GAME)
        {
            CreateTeams();
            m_KickedOff = false;
        }
        else if (_GamePhase == GamePhase.KICKOFF)
        {
            if (m_KickedOff)
                PlayOnWith(m_TeamGenerator.Matchmaking(SingletonMB<GameModeManager>.Instance.GameMode.GetOpponentGenerationRules()));
            m_KickedOff = true;
        }
    }

    /// <summary>
    /// The same list every call, filled when the teams are built.
    /// </summary>
    public List<Player> GetPlayers()
    {
        return m_Players;
    }

    public List<Player> GetPlayersFrom(Team _Team)
    {
        return _Team == Team.A ? m_TeamAPlayers : m_TeamBPlayers;
    }

    public TeamInfos GetTeamInfo(Team _Team)
    {
        return _Team == Team.A ? m_TeamAInfos : m_TeamBInfos;
    }

    /// <summary>
    /// Puts every player back on its spawn, standing still and facing the other half. Movement
    /// stays off until AllowPlayersMovement.
    /// </summary>
    public void Reset(bool _FirstSpawn)
    {
        for (int i = 0; i < m_Players.Count; i++)
        {
            Player player = m_Players[i];
            PhysicBody body = player.m_MoveSystem.m_PhysicBody;

            player.Respawn(_FirstSpawn);
            player.State = MoveState.Idle;

            body.MovementActive = false;
            body.DesiredSpeed = 0f;
            body.DesiredDirection = Vector3.zero;
            body.BumpSpeed = 0f;
            body.Direction = player.Team == Team.A ? Vector3.forward : Vector3.back;
        }
    }

    /// <summary>
    /// MoveSystem.Reset turns movement on and sets Run, which gives the body its acceleration.
    /// </summary>
    public void AllowPlayersMovement()
    {
        for (int i = 0; i < m_Players.Count; i++)
        {
            m_Players[i].m_MoveSystem.Reset();
        }
    }

    /// <summary>
    /// Scales every player from the prefab's size.
    /// </summary>
    public void ScaleCharacters(float _Scale)
    {
        for (int i = 0; i < m_Players.Count; i++)
        {
            m_Players[i].transform.localScale = m_PlayerPrefab.transform.localScale * _Scale;
        }
    }

    public void BumpPlayersAwayFromTarget(List<Player> _Players, Transform _Target, float _Strength)
    {
        for (int i = 0; i < _Players.Count; i++)
        {
            PhysicBody body = _Players[i].m_MoveSystem.m_PhysicBody;
            body.BumpDirection = (_Players[i].transform.position - _Target.position).Flat().normalized;
            body.BumpSpeed = _Strength;
            _Players[i].State = MoveState.Bumped;
        }
    }

    /// <summary>
    /// Team sizes come from the game mode (team B is the returned count), team B from the
    /// matchmaking, team A from the randomizer.
    /// </summary>
    private void CreateTeams()
    {
        GameMode gameMode = SingletonMB<GameModeManager>.Instance.GameMode;
        int nbPlayerTeamB = gameMode.GetNbTeamPlayers(out int nbPlayerTeamA);

        m_TeamAInfos = new TeamInfos();
        m_TeamAInfos.LoadPlayerData();
        m_TeamBInfos = new TeamInfos();
        m_TeamBInfos.LoadRandomData();

        CreateTeam(Team.A, m_TeamGenerator.GetComponent<TeamRandomizer>().GenerateTeam(Team.A), nbPlayerTeamA, m_TeamAInfos);
        m_TeamBData = m_TeamGenerator.Matchmaking(gameMode.GetOpponentGenerationRules());
        CreateTeam(Team.B, m_TeamBData, nbPlayerTeamB, m_TeamBInfos);

        MainCamera.Instance.m_Player = m_User;
        OnUserCreated(m_User);
        OnTeamCreated();
    }

    private void CreateTeam(Team _Team, TeamData _TeamData, int _NbPlayers, TeamInfos _TeamInfos)
    {
        List<PlayerData> playerDatas = PlayerDatas(_TeamData);

        for (int i = 0; i < _NbPlayers; i++)
        {
            Player player = CreatePlayer(_Team, i, playerDatas[i % playerDatas.Count], _TeamInfos);
            GetPlayersFrom(_Team).Add(player);
            m_Players.Add(player);
        }
    }

    /// <summary>
    /// Attackers first, as the players are made.
    /// </summary>
    private static List<PlayerData> PlayerDatas(TeamData _TeamData)
    {
        List<PlayerData> playerDatas = new List<PlayerData>(_TeamData.m_Attackers);
        playerDatas.AddRange(_TeamData.m_Defenders);
        return playerDatas;
    }

    /// <summary>
    /// At a later kickoff of the match, team B plays on with the team that the matchmaking
    /// returned: each of its players takes the behaviour and move caracs of the new team's data.
    /// </summary>
    private void PlayOnWith(TeamData _TeamData)
    {
        if (_TeamData == m_TeamBData)
            return;

        m_TeamBData = _TeamData;
        List<PlayerData> playerDatas = PlayerDatas(_TeamData);
        for (int i = 0; i < m_TeamBPlayers.Count; i++)
        {
            PlayerData playerData = playerDatas[i % playerDatas.Count];
            m_TeamBPlayers[i].GetComponent<IAController>().SetPlayerData(playerData);
            m_TeamBPlayers[i].m_MoveSystem.m_PhysicBody.Initialize(playerData.m_MoveCaracs.m_MovementCaracs, playerData.m_MoveCaracs.m_BumpCaracs);
        }
    }

    /// <summary>
    /// Team A's first player is the user: human controlled, with the game mode's user caracs and
    /// collision profile. The others are AI players of their PlayerData.
    /// </summary>
    private Player CreatePlayer(Team _Team, int _Index, PlayerData _PlayerData, TeamInfos _TeamInfos)
    {
        bool isUser = _Team == Team.A && _Index == 0;
        GameMode gameMode = SingletonMB<GameModeManager>.Instance.GameMode;

        Player player = Instantiate(m_PlayerPrefab, transform).GetComponent<Player>();
        player.name = _Team + " " + _Index;
        player.Team = _Team;
        player.PlayerType = isUser ? PlayerType.Human : PlayerType.IA;
        player.IsLeader = isUser;
        player.m_SpawnPosition = CreateSpawnPosition(_Team, _Index);

        if (isUser)
        {
            m_User = player;
            player.gameObject.AddComponent<HumanController>();
            PlayerData userData = SingletonMB<PlayerCaracManager>.Instance.GetUserCarac(gameMode.GetUserPlayerData());
            player.m_MoveSystem.Initialize(PlayerType.Human, userData.m_MoveCaracs, gameMode.GetUserCollisionProfil());
        }
        else
        {
            player.gameObject.AddComponent<IAController>().m_PlayerData = _PlayerData;
            player.m_MoveSystem.Initialize(PlayerType.IA, _PlayerData.m_MoveCaracs);
        }

        player.SkinController.InitializeCharacterSkin(_TeamInfos.ColorData, _TeamInfos.SkinData);
        player.m_Label.SetLabel(_TeamInfos.ColorData, isUser ? _TeamInfos.Name : _PlayerData.m_PlayerName);
        player.m_Label.SetLeader(isUser);
        player.m_Label.Show();

        return player;
    }

    /// <summary>
    /// Rows of three, the first row c_FirstRowDistance from the centre line, on the team's own
    /// half.
    /// </summary>
    private Transform CreateSpawnPosition(Team _Team, int _Index)
    {
        Transform spawn = new GameObject("Spawn " + _Team + " " + _Index).transform;
        spawn.SetParent(transform);
        float distance = c_FirstRowDistance + _Index / s_RowPlaces.Length * c_RowSpacing;
        spawn.position = new Vector3(s_RowPlaces[_Index % s_RowPlaces.Length], 0f, _Team == Team.A ? -distance : distance);
        return spawn;
    }
}
