/*
 * Rotates the putter back in proportion to a power control's value. It fires the ball when the
 * value returns to zero after having risen. While the value falls or holds, it keeps the latest
 * m_numValuesForAverage readings. MakeShot averages them into a force along the pointer's forward
 * axis, and Reset clears the record and the peak.
 */
using UnityEngine;
using System.Collections.Generic;

public class PutterController : Framework.SingletonBehaviour<PutterController>
{	
	void Start()
	{

	}

	public float m_maxBackSwingRotation = 45.0f;
	public float m_numValuesForAverage = 10;
	public float m_maxPutterForce = 10.0f;
	public PutterPowerControl m_powerControl;
	List<float> m_valueRecord = new List<float>();
	float m_maxPowerAchieved;
	float m_lastPowerValue;

	public BallController m_ball;
	public GameObject m_pointer;

	void Update ()
	{
		float power = m_powerControl.Value;
		// For example, a value of 0.5 with a 45° maximum gives a 22.5° back-swing about local X.
		float backSwingAngle = power * m_maxBackSwingRotation;

		if (power > m_maxPowerAchieved)
		{
			m_maxPowerAchieved = power;
		}

		if (power <= m_lastPowerValue)
		{
			m_valueRecord.Add(power);

			if (m_valueRecord.Count > m_numValuesForAverage)
			{
				m_valueRecord.RemoveAt(0);
			}
		}

		if (power == 0 && m_maxPowerAchieved != 0)
		{
			MakeShot();
		}

		transform.localRotation = Quaternion.Euler (new Vector3(backSwingAngle, 0, 0));

		m_lastPowerValue = power;
	}

	void MakeShot()
	{
		float averagePercent = 0;
		foreach(float val in m_valueRecord)
		{
			averagePercent += val;
		}

		// This divides by the configured count, not by the number of readings. Three readings of
		// 0.3 give 0.09, which is then scaled by 10 × m_maxPutterForce: 0.09 × 100 = 9.
		averagePercent /= m_numValuesForAverage;

		averagePercent *= m_maxPutterForce * 10;

		Vector3 finalForce = m_pointer.transform.forward * averagePercent;

		m_ball.ApplyForce(finalForce);

		Reset();
	}

	public void Reset()
	{
		m_maxPowerAchieved = 0;
		m_valueRecord.Clear();
	}
}
