/*
 * Shows the player's position score on the attached UILabel each frame, leaving the label empty
 * while the score is zero.
 */
using UnityEngine;

public class PosTextUI : MonoBehaviour
{
	[SerializeField]
	private bool unit;
	private UILabel label;
	private void Awake()
	{
		label = GetComponent<UILabel>();
	}
	private void Update()
	{
		float posScore = CachedComponents.Instance.playerTrackingInfo.GetPosScore();
		if (posScore == 0f) label.text = string.Empty;
		else label.text = unit ? Custom.ToRank(posScore) : Custom.ToString(posScore, false, false);
	}
}
