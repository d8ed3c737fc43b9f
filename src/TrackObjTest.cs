using UnityEngine;
 
public class TrackObjTest : MonoBehaviour
{
	public Transform trans;
    public float dist = -5f;
    public float downDist = 3f;
 
	void Update () 
	{
        // 3 ahead of and 2 below trans, turned with it; dist and downDist are not used.
        Vector3 targetPos = trans.position + trans.TransformDirection(Vector3.forward * 3f) + trans.TransformDirection(Vector3.down * 2f);
        transform.position = targetPos;
		transform.rotation = trans.rotation;
	}
 
}
