/*
 * Scales the trail's particle emission with the parent rigidbody's speed, from m_minParticles at
 * rest up to m_maxParticles.
 */
using UnityEngine;

public class BallTrail : MonoBehaviour
{
    public int m_minParticles;
    public int m_maxParticles = 500;
    public float m_maxVelocity = 30.0f;

    Rigidbody m_rigidbody;
    ParticleEmitter m_emitter;

    void Start()
    {
        m_emitter = particleEmitter;
        m_rigidbody = transform.parent.rigidbody;
    }

    // Update is called once per frame
    void Update()
    {
        float sqrVelocity = m_rigidbody.velocity.sqrMagnitude;
        // Squared speed is divided by m_maxVelocity, so with the default 30 emission tops out near
        // speed 5.5.
        float velocity = Mathf.Clamp((sqrVelocity / m_maxVelocity), 0.0f, 1.0f);
        float particles = ((m_maxParticles - m_minParticles) * velocity) + m_minParticles;

        m_emitter.minEmission = particles;
        m_emitter.maxEmission = particles;
    }
}
