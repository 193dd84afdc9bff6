/*
 * Places the object at the start position, shifts it by each offset, then sets it to the end
 * position.
 */
using UnityEngine;

public class Player_Position : MonoBehaviour, IPositionController    {
	private Transform m_Transform = null;

	private void Awake()	{
		m_Transform = transform;
	}

	public void OnStartMove ( Vector3 _Pos )	{
		m_Transform.position = _Pos;
	}

	public void OnMove ( Vector3 _Offset )	{
		m_Transform.position += _Offset;
	}

	public void OnEndMove ( Vector3 _Pos )	{
		m_Transform.position = _Pos;
	}
}
