using UnityEngine;

/// <summary>
/// Holds the item and index a list node was built for, so click handlers can read them back.
/// </summary>
public class CreatedListNode : MonoBehaviour
{
	object createdObject;
	int objectInd;
	GameObject extraObj;
	CreateNodeList parent;

	public void SetObject (int ind, object o, GameObject _extraObj, CreateNodeList _parent)
	{
		createdObject = o;
		objectInd = ind;
		extraObj = _extraObj;
		parent = _parent;
        // Expects the prefab to have at least one child; GetChild(0) throws otherwise.
        transform.GetChild(0).gameObject.SetActive(true);
    }

	public object GetObject ()
	{
		return createdObject;
	} // end public void

	public int GetObjIndex ()
	{
		return objectInd;
	} // end public void

	public GameObject GetExtraObject ()
	{
		return extraObj;
	} // end public void

	public CreateNodeList GetParent ()
	{
		return parent;
	} // end public void

    private void OnDisable()
    {
        try
        {

        }
        catch
        {

        } // end catch
    } // end private void
} // end public class
