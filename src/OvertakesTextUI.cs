/*
 * Writes the player's overtake score to the attached UILabel each frame, after every Update call
 * has run.
 */
using UnityEngine;

public class OvertakesTextUI : MonoBehaviour
{
	private UILabel label;
	private void Awake()
	{
		label = GetComponent<UILabel>();
	}
	private void LateUpdate()
	{
		label.text = Custom.ToScoreFormat(ScoreType.Overtake, CachedComponents.Instance.playerTrackingInfo.GetOvertakeScore(), false);
	}
}
