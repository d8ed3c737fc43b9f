/*
 * Replaces the shared material on every child MeshRenderer, inactive ones included, with the
 * normal or low asset matching the GameManager's graphic quality. Start does nothing without a
 * GameManager, otherwise yields once before applying. Renderers are gathered on the first pass and
 * reused afterwards. An optional cubemap, looked up from the menu or the current track, is written
 * into the chosen material when autoCubemap is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MaterialSetter : MonoBehaviour {

    bool autoCubemap = false;

    [SerializeField]
    Material normal;
    [SerializeField]
    Material low;

    MeshRenderer[] cachedMeshes;
    Cubemap cubemap = null;

    const string cubemapVal = "_Cubemap";

    IEnumerator Start () {
        if(GameManager.Instance == null)
        {
            yield break;
        }

        // Yielding here means materials are set after Start's first frame rather than during it.
        yield return Yielders.Get (0.2f);

        SetMaterials ();

    }

    void SetMaterials()
    {
        if(autoCubemap && cubemap == null)
        {
            cubemap = FindCubemap ();
        }

        // Children added after the first call are not picked up.
        if (cachedMeshes == null) {
            cachedMeshes = GetComponentsInChildren<MeshRenderer> (true);
        }



        foreach (MeshRenderer item in cachedMeshes) {
            Material material = GetMaterial (item.sharedMaterial);

            // A quality other than NORMAL or LOW gives null, leaving the renderer's material
            // unchanged.
            if (material != null) {
                item.sharedMaterial = material;

            }

            if (autoCubemap && cubemap != null) {
                // The material is a shared asset, so every renderer using it receives this
                // cubemap.
                material.SetTexture (cubemapVal, cubemap);
            }
        }
    }

    Material GetMaterial (Material mat)
    {
        if (GameManager.Instance.options.graphicQuality == GraphicQuality.NORMAL) {
            return normal;
        } else if (GameManager.Instance.options.graphicQuality == GraphicQuality.LOW) {
            return low;
        } else {
            return null;
        }
    }


    Cubemap FindCubemap()
    {
        // A menu's cubemap takes precedence over the current track's.
        if (MenuManager.Instance != null) {
            return MenuManager.Instance.cubemap;
        }

        if (GameManager.Instance != null && GameManager.Instance.currentTrack != null) {
            return GameManager.Instance.currentTrack.cubemap;
        }

        return null;
    }
}
