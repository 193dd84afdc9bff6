/*
 * When the ball enters this trigger, logs "Defeat !" for a team A zone, otherwise "Victory !", and
 * then "TOUCHDOWN !".
 */
using UnityEngine;

public class TouchDownArea : MonoBehaviour {
    public Team m_Team;

    private void OnTriggerEnter (Collider _Collider) {
        if (_Collider.GetComponent<Ball> ()) {
            if (m_Team == Team.A) {
                Debug.Log ("Defeat !");
            }

            else {
                Debug.Log ("Victory !");
            }

            Debug.Log ("TOUCHDOWN !");
        }
    }
}
