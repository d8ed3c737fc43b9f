/*
 * Applies the graphic quality once at start: NORMAL gives the light hard shadows and activates the
 * listed objects; any other quality removes shadows and deactivates them. Without a GameManager,
 * the component disables itself.
 */
using UnityEngine;

public class QualityManager : MonoBehaviour {

    [SerializeField]
    Light sceneLight;

    [SerializeField]
    GameObject[] sceneObjects;

    void Start()
    {
        if(GameManager.Instance == null)
        {
            enabled = false;
            return;
        }

        GraphicQuality quality = GameManager.Instance.options.graphicQuality;

        if (sceneLight != null) {
            sceneLight.shadows = (quality == GraphicQuality.NORMAL) ? LightShadows.Hard : LightShadows.None;
        }

        bool sceneObjectVal = (quality == GraphicQuality.NORMAL);

        foreach (GameObject item in sceneObjects) {
            item.SetActive (sceneObjectVal);
        }
    }

}
