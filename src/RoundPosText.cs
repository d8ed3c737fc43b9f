/*
 * Sets the label to the results' position score once each time the object is enabled.
 */
using UnityEngine;

public class RoundPosText : MonoBehaviour
{
	private UILabel label;
	private void Awake()
	{
		label = GetComponent<UILabel>();
	}
	private void OnEnable()
	{
		label.text = Custom.ToPosScore(LevelManager.Instance.results.positionScore);
	}
}
