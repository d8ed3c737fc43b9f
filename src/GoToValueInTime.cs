/*
 * Each frame, advances a timer and moves a public value from 100 toward 500 over the set number of
 * seconds.
 */
using UnityEngine;
using DG.Tweening;

public class GoToValueInTime : MonoBehaviour {

    public float m_ActualLerpTime;
    public float m_TimeForLerpInSeconds = 10;
    float m_FromLerp = 100;
    float m_ToLerp = 500;
    public float actualLerpValue;

    void Update () {
        m_ActualLerpTime += Time.deltaTime;
        // After 5 of 10 seconds, perc is 0.5 and the value is 300; Lerp clamps perc, so the value
        // holds at 500 afterwards.
        float perc = (m_ActualLerpTime * 100 / m_TimeForLerpInSeconds) / 100;
        actualLerpValue = Mathf.Lerp (m_FromLerp, m_ToLerp, perc);
    }
}
