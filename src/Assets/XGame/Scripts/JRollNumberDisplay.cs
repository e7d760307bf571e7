/*
 * Extends the number display so the shown value rolls toward a target over several frames instead
 * of jumping. SetTargetNumber starts a roll from the currently shown value. Update steps a
 * double-precision accumulator with JTools.TranslateSmoothD and rounds it for display. SetNumber
 * jumps straight to a value by setting both the target and the shown number.
 */
using UnityEngine;

public class JRollNumberDisplay : JNumberDisplay
{
	private long m_numberTarget = 0;
	private double m_rollingCurrent = 0;
	private bool m_bEnableRolling = true;
	private double m_rollingSpeed = 1;
	private double m_rollingMinDelta = 10;
	
    public JRollNumberDisplay(JSceneManager sceneManager) : base(sceneManager)
    {
	}

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
		
		if (m_number != m_numberTarget)
		{
			if (m_bEnableRolling)
			{
				m_rollingCurrent = JTools.TranslateSmoothD(m_rollingCurrent, m_numberTarget, m_rollingSpeed, m_rollingMinDelta, deltaTime);
				// Adding 0.5 before the cast rounds to nearest for these non-negative values, so
				// 41.6 shows as 42.
				m_number = (long)(m_rollingCurrent + 0.5);
			}
			else
			{
				m_number = m_numberTarget;
			}
			m_bNeedToUpdateDisplay = true;
		}
    }
	
	public override void SetNumber(long number)
	{
        // The target is set first, so Update finds no gap and does not roll.
        m_numberTarget = System.Math.Abs(number);
        
        base.SetNumber(number);
	}
    
    public void SetTargetNumber(long numberTarget)
    {
        numberTarget = System.Math.Abs(numberTarget);
        
        if (m_numberTarget != numberTarget)
        {
            m_numberTarget = numberTarget;
            m_rollingCurrent = m_number;
        }
    }
	
	public void EnableRolling(bool bEnableRolling)
	{
		m_bEnableRolling = bEnableRolling;
	}
	
	public void SetRollingParams(float rollingSpeed, float rollingMinDelta)
	{
		m_rollingSpeed = rollingSpeed;
		m_rollingMinDelta = rollingMinDelta;
	}
}
