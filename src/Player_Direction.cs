/*
 * Moves this object across the horizontal plane at a fixed speed, scaled by frame time, steered by
 * two-axis offsets.
 */
using UnityEngine;

public class Player_Direction : MonoBehaviour, IDirectionController    {
	private const float c_Speed = 10f;

	private Transform m_Transform = null;

	private void Awake()	{
		m_Transform = transform;
	}

	public void OnStartMove()	{}

	public void OnMove ( Vector3 _Offset )	{
		// Offset y maps to world z, so height never changes.
		m_Transform.position += new Vector3(_Offset.x, 0f, _Offset.y) * c_Speed * Time.deltaTime;
	}

	public void OnEndMove()	{}
}
