using UnityEngine;
 
public class TrackObjTest : MonoBehaviour
{
	public Transform trans;
    public float dist = -5f;
    public float downDist = 3f;
 
	void Update () 
	{
        // dist ahead of (behind, when negative) and downDist below trans, turned with it.
        Vector3 targetPos = trans.position + trans.TransformDirection(Vector3.forward * dist) + trans.TransformDirection(Vector3.down * downDist);
        transform.position = targetPos;
		transform.rotation = trans.rotation;
	}
 
}
