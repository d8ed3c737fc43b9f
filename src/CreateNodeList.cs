/*
 * Builds a grid of list entries from one of several game data collections chosen by nodeType,
 * creating one prefab instance per item and passing each its item through
 * CreatedListNode.SetObject. Awake empties the child UIGrid. OnEnable either rebuilds the list or
 * rebinds the existing nodes to the cached objects. OnDisable clears the grid when reCreate is
 * set, so the next enable builds it again. For leaderboard users, an empty source starts a
 * coroutine that polls for up to eight seconds and calls CreateNodes once data arrives.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CreateNodeList : MonoBehaviour
{
    public enum NodeType
    {
        Mode,
        Season,
        Event,
        Track,
        Friend,
        StoreProduct,
        CountrySelection,
        LeaderboardTracks,
        LeaderboardUsers,
        Achievements,
        Gender,
        MyChallenges,
        ReceivedChallenges,
        NewGame,
    }

    /// <summary>
    /// OnEnable uses these flags to decide whether to rebuild or rebind, and reCreate also makes
    /// OnDisable clear the nodes.
    /// </summary>
    [SerializeField] private bool manual, reCreate;
    [SerializeField] private GameObject prefab;
    public NodeType nodeType;
    [SerializeField] private GameObject extraObj;
    [SerializeField] private GameObject noObjectMsg;

    private UIGrid grid;
    /// <summary>
    /// Holds the item list last read from the data source. Refresh indexes into it by node
    /// position, so it must hold at least as many entries as createdNodes.
    /// </summary>
    private IList<object> objects;
    private object obj;

    public List<CreatedListNode> createdNodes = new List<CreatedListNode>();

    /// <summary>
    /// Countdown budget in seconds for WaitForObjects. It is reset to 8 at each start and again on
    /// success.
    /// </summary>
    float waitSeconds = 8f;

    public virtual void Awake()
    {
        grid = GetComponentInChildren<UIGrid>();
        grid.transform.ClearNodes();
    } // end public virtual void

    public virtual void OnEnable()
    {
        if (enabled == false)
            return;
        // Because && binds tighter than ||, this rebuilds when reCreate is on and manual is off,
        // or whenever nothing has been loaded yet. Otherwise the nodes are only rebound. Example:
        // manual true, reCreate true and objects already set leads to Refresh.
        if (manual == false && reCreate || objects == null)
            CreateNodes();
        else
            Refresh();
        Reposition();
    } // end public virtual void

    public void Reposition()
    {
        grid.repositionNow = true;
    } // end public void

    public void Refresh()
    {
        // Rebinds each existing node to the object at the same index without reading the data
        // source again. A node count larger than objects.Count would index out of range.
        for (int i = 0; i < createdNodes.Count; i++)
            createdNodes[i].SetObject(i, objects[i], extraObj, this);
    } // end public void

    private void OnDisable()
    {
        // Returns early outside play mode, so disabling the component in the editor does not
        // destroy the grid children.
        if (Application.isPlaying == false)
            return;
        if (reCreate)
        {
            grid.transform.ClearNodes();
            createdNodes = new List<CreatedListNode>();
        } // end if
    } // end private void

    /// <summary>
    /// When refresh is true and nodes already exist, this only rebinds them. Otherwise it clears
    /// the grid and rebuilds from the source selected by nodeType.
    /// </summary>
    public void CreateNodes (bool refresh = false)
    {
        if (refresh == false)
        {
            grid.transform.ClearNodes();
            createdNodes = new List<CreatedListNode>();
        } // end if
        else
        {
            if (createdNodes.Count > 0)
            {
                Refresh();
                return;
            } // end if
        } // end else

        // When a mode is active, tracks come from that mode's track infos in their order.
        // Otherwise the full track list is used.
        if(nodeType == NodeType.Track)
        {
            Track[] newObjectList = null;
            if (GameManager.Instance.currentModeCore != null)
            {
                ModeTrackInfo[] trackInfos = GameManager.Instance.currentModeCore.trackInfos;
                newObjectList = new Track[trackInfos.Length];
                for(int i = 0; i < newObjectList.Length; i++)
                {
                    newObjectList[i] = trackInfos[i].trackObj.m_track;
                }
            } // end if
            else
            {
                newObjectList = GameManager.Instance.tracks;
            } // end else
            objects = newObjectList;
        }
        else if (nodeType == NodeType.Mode)
            objects = GameManager.Instance.modes;
        else if (nodeType == NodeType.Season)
            objects = GameManager.Instance.seasons;
        else if (nodeType == NodeType.Event)
            objects = GameManager.Instance.SelectSeasonEvents(GameManager.cachedSeasonId);
        else if (nodeType == NodeType.Friend)
            objects = GameManager.Instance.friends.ToArray();
        else if (nodeType == NodeType.StoreProduct)
            objects = StoreManager.Instance.products.ToArray();
        else if (nodeType == NodeType.CountrySelection)
            objects = Strings.countryList.ToArray();
        else if (nodeType == NodeType.Gender)
            objects = Strings.genderList;
        else if (nodeType == NodeType.LeaderboardTracks)
            objects = GameManager.Instance.tracks;
        else if (nodeType == NodeType.LeaderboardUsers)
        {
            //scroll icin eklendi
            waitSeconds = 8f;
            // An empty leaderboard list hands the build off to WaitForObjects. Until then the grid
            // stays empty and noObjectMsg is left unchanged.
            if (waitSeconds == 8f && GameManager.Instance.leaderboardUsers.Count == 0)
            {
                StartCoroutine(WaitForObjects());
                return;
            }
            objects = GameManager.Instance.leaderboardUsers.ToArray();

        }
        else if (nodeType == NodeType.Achievements)
            objects = GameManager.Instance.achievements.ToArray();
        else if (nodeType == NodeType.MyChallenges)
            objects = GameManager.Instance.challengerGames.Values.ToArray();
        else if (nodeType == NodeType.ReceivedChallenges)
            objects = GameManager.Instance.challengedGames.ToArray();
        else if (nodeType == NodeType.NewGame)
        {
            objects = StoreManager.Instance.newGames.ToArray();
            if(objects.Count > 0)
            {
                Debug.Log("yeni oyunlarimiz olusacak");
            }
        }

        // A null or empty source turns on noObjectMsg, if one is assigned, and returns with no
        // nodes. Any nodes present before were already cleared above, unless refresh was set.
        if (objects == null || objects.Count == 0)
        {
            Custom.DebugLog(string.Format("olusacak obje yok: {0}", nodeType), Custom.DebugType.None);
            if (noObjectMsg)
                noObjectMsg.SetActive(true);
            return;
        }
        else
        {
            if (noObjectMsg)
                noObjectMsg.SetActive(false);
        }
        
        // Each instance is named with its index prefix, so item 2 of a prefab named "Row" becomes
        // "2 Row". The prefab must carry CreatedListNode, because GetComponent returns null
        // otherwise and SetObject would fail.
        for (int i = 0; i < objects.Count; i++)
        {
            GameObject p = Custom.CreateObject(prefab, grid.transform);
            p.transform.localRotation = prefab.transform.localRotation;
            p.name = i + " " + prefab.name;
            CreatedListNode node = p.GetComponent<CreatedListNode>();
            node.SetObject(i, objects[i], extraObj, this);
            createdNodes.Add(node);
        } // end for

        Reposition();
    } // end public void

    //scroll icin eklendi
    IEnumerator WaitForObjects()
    {
        // Polls once per frame. If the list is still empty after about eight seconds of frame
        // time, it stops without building anything. When data appears it calls CreateNodes, which
        // clears the grid and builds the full list.
        waitSeconds = 8;
        while (waitSeconds > 0)
        {
            waitSeconds -= Time.deltaTime;
            if(GameManager.Instance.leaderboardUsers != null && GameManager.Instance.leaderboardUsers.Count > 0)
            {
                waitSeconds = 8f;
                CreateNodes();
                yield break;
            }
            yield return null;

        }

    }
} // end public class
