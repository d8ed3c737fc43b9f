/*
 * Runs on enable: shows the background texture for the current mode and fills lifetime statistics
 * read from GameManager. Each value is written to both a label and its paired Golge label.
 */
using UnityEngine;
using Prime31;

public class LevelLoading : MonoBehaviour
{
    #region UI
    [SerializeField] UILabel totalCups;
    [SerializeField] UILabel bestDrift;
    [SerializeField] UILabel bestDistance;
    [SerializeField] UILabel totalOvertake; // overtake
	[SerializeField] UILabel bestPos;
	[SerializeField] UITexture modeBg;
	[SerializeField] Texture asphalt;
	[SerializeField] Texture rally;
	[SerializeField] Texture offroad;
    
    [SerializeField] UILabel totalCupsGolge;
    [SerializeField] UILabel bestDriftGolge;
    [SerializeField] UILabel bestDistanceGolge;
    [SerializeField] UILabel totalOvertakeGolge;
    [SerializeField] UILabel bestPosGolge;
    
    #endregion

    void OnEnable ()
	{
		System.Type modeType = GameManager.Instance.currentModeCore.modeType.Type;

		// If the mode type matches none of the three branches, the previously assigned texture is
		// kept.
		if (modeType == typeof(Asphalt))
			modeBg.mainTexture = asphalt;
		else if (modeType == typeof(Offroad))
			modeBg.mainTexture = offroad;
		else if (modeType == typeof(Rally))
			modeBg.mainTexture = rally;

        // Every statistics getter is called with the mode type and string.Empty, and each result
        // goes through the matching Custom formatter. Cups and overtakes share the same plain
        // formatter.
        totalCups.text = totalCupsGolge.text = Custom.ToStringFormat(GameManager.Instance.statics.GetTotalCups(modeType, string.Empty));
		bestDrift.text = bestDriftGolge.text = Custom.ToDriftScore(GameManager.Instance.statics.GetBestDrift(modeType, string.Empty));
        bestDistance.text = bestDistanceGolge.text = Custom.ToDistanceScore(GameManager.Instance.statics.GetBestDistance(modeType, string.Empty));
		totalOvertake.text = totalOvertakeGolge.text = Custom.ToStringFormat(GameManager.Instance.statics.GetTotalOvertake(modeType, string.Empty));
	} // end void
} // end public class
