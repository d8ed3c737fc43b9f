using UnityEngine;
 
public class TrackObjTest : MonoBehaviour
{
	public Transform trans;
    public float dist = -5f;
    public float downDist = 3f;
 
	void Update () 
	{
        // TransformPoint already returns world positions, so adding trans.position on top shifts
        // the result further; dist and downDist are not used.
        Vector3 targetPos = trans.position + trans.TransformPoint(Vector3.forward * 3f) + trans.TransformPoint(Vector3.down * 2f);
        transform.position = targetPos;
		transform.rotation = trans.rotation;
	}
 
}
