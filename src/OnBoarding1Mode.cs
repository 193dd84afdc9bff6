/*
 * Touchdown-streak mode played against easy premade ranked teams, with handicap enabled.
 */
using UnityEngine;

public class OnBoarding1Mode : TouchdownStreakMode
{
    public override OpponentGenerationRules GetOpponentGenerationRules()
    {
        return new OpponentGenerationRules(MatchmakingType.Rank, TeamBatch.PremadeV1Easy, _HandicapEnabled: true);
    }
}
