/*
 * Touchdown-streak mode that draws its opponents from the RandomizerV1 team batch.
 */
using UnityEngine;

public class OnBoarding2Mode : TouchdownStreakMode
{
    public override OpponentGenerationRules GetOpponentGenerationRules()
    {
        return new OpponentGenerationRules(TeamBatch.RandomizerV1);
    }
}
