/*
 * Places a blob shadow under the ball by casting a ray from the ball along the directional light's
 * forward vector and moving this object onto the surface it hits. The shadow fades and grows with
 * the hit distance. Start caches the transforms and the light direction once, so later light
 * rotation is not picked up. Update redraws only on frames where BallController reports the ball
 * moved.
 */
using UnityEngine;

public class BallBlobShadow : MonoBehaviour
{
	public GameObject	m_ball;
	public Light		m_directionalLight;
	public float		m_minDistance = 0.15f;
	public float		m_maxDistance = 1.0f;
	public float		m_minAlpha = 0.25f;
	public float		m_minScale = 1.0f;
	public float		m_maxScale = 1.5f;
	public Renderer		m_shadowRenderer;
	
	private Transform	m_transform;
	private Transform	m_ballTrans;
	private Transform	m_lightTrans;
	private Quaternion	m_rotOffset;
	private Vector3		m_lightDirection;
	private Ray			m_ray;
	private RaycastHit	m_info;
	private Color		m_shadowColour = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
	private Material	m_shadowMaterial;
	private BallController m_ballController;
	
	private void Start()
	{
		m_transform = transform;
		m_ballTrans = m_ball.transform;
		m_lightTrans = m_directionalLight.transform;
		m_rotOffset = Quaternion.Euler( 90, 0, 0 );
		m_lightDirection = m_lightTrans.forward;
		m_ray = new Ray( Vector3.zero, m_lightDirection );
		m_shadowMaterial = m_shadowRenderer.material;
		m_ballController = m_ball.GetComponent<BallController>();
		
		UpdateShadow();
	}
	
	public void UpdateShadow()
	{
		if( m_ballTrans != null )
		{
			m_ray.origin = m_ballTrans.position;
			if( Physics.Raycast( m_ray, out m_info, float.PositiveInfinity ) )
			{
				float range = m_maxDistance - m_minDistance;
				// Distance is divided by (max - min) without subtracting the minimum; with the
				// defaults the range is 0.85, so a hit at 0.425 gives 0.5 and alpha clamp(1 - 0.5,
				// 0.25, 1) = 0.5.
				float distance = m_info.distance / range;
				float alpha = Mathf.Clamp( 1.0f - Mathf.Clamp( distance, 0.0f, 1.0f ), m_minAlpha, 1.0f );
				
				m_shadowColour.a = alpha;
				m_shadowMaterial.color = m_shadowColour;
				
				// correct normal
				if( m_info.normal.y < 0.0f )	m_info.normal *= -1.0f;

				// keep very slightly above the surface to avoid Z fighting
				const float yOffset = 0.05f;
				
				m_transform.position = m_info.point + m_info.normal * yOffset;
				// The rotation faces the surface normal, then applies the fixed 90 degree x offset
				// built in Start.
				m_transform.rotation = Quaternion.LookRotation( m_info.normal ) * m_rotOffset;

				// Uses the unclamped distance, so the scale keeps growing past m_maxScale for hits
				// beyond the range; a 0.5 distance gives 1 + 0.5 * 0.5 = 1.25.
				float scale = m_minScale + distance * ( m_maxScale - m_minScale );
				m_transform.localScale = new Vector3( scale, scale, scale );
			}
		}
	}
	
	private void Update()
	{
		if( m_ballController.Moved ) UpdateShadow();
	}
}
