/*
 * Base for objective modes; OnObjectiveChanged starts as a no-op, so raising it needs no null
 * check.
 */
using UnityEngine.Events;

public abstract class GameObjectiveMode : GameMode
{
    public UnityAction OnObjectiveChanged = () => { };
    public abstract string GetGameObjectiveProgress();
}
