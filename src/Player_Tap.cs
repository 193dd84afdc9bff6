/*
 * Moves this object directly to each tapped position.
 */
using UnityEngine;

public class Player_Tap : MonoBehaviour, ITapController    {
	private Transform m_Transform = null;

	private void Awake()	{
		m_Transform = transform;
	}

	public void OnTap ( Vector3 _Pos )	{
		m_Transform.position = _Pos;
	}
}
