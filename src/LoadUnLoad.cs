/*
 * A trigger box that reacts when an object tagged "mainTruck" passes, and can optionally destroy
 * objects tagged "Finish". In Enrty mode, entry freezes time scale, clears MissionManager's
 * MissionActive, asks UIManager to show "Crashed", and steps through LoadList. In Exit mode,
 * leaving starts the spawn coroutine and the load/unload pass. GetObjectList fills the lists from
 * the children of GetList, spawning clones those children one by one, and Start forces the
 * required BoxCollider to act as a trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public partial class LoadUnLoad : MonoBehaviour
{
    /// <summary>
    /// Selects the callback that acts: Enrty uses OnTriggerEnter and Exit uses OnTriggerExit, while
    /// the other callback does nothing.
    /// </summary>
    public enum TriggerType
    {
        Enrty,
        Exit
    }

    [Header("Trigger")]
    public TriggerType ActiveTrigger;
    public bool DestroyActive;

    [Header("Spawn")]
    public bool SpawnActive;
    public float SpawnTime;
    public GameObject GetList;

    [Header("Load And UnLoad")]
    public bool Load;
    public bool UnLoad;
    public GameObject[] LoadList;
    public GameObject[] UnLoadList;

    private bool SpawnContinue;
    private bool DestroyOn;

    /// <summary>
    /// Collects only the direct children of GetList, or of this object when GetList is null, and
    /// assigns GetList as a side effect in that case. The same references are then copied into both
    /// arrays in child order.
    /// </summary>
    public void GetObjectList()
    {
        List<GameObject> Mylist = new List<GameObject>();
        if (GetList != null)
        {
            foreach (Transform child in GetList.transform)
            {
                Mylist.Add(child.gameObject);
            }
        }
        else
        {
            GetList = this.gameObject;
            foreach (Transform child in GetList.transform)
            {
                Mylist.Add(child.gameObject);
            }
        }

        LoadList = new GameObject[Mylist.Count];
        UnLoadList = new GameObject[Mylist.Count];

        for (int i = 0; i < Mylist.Count; i++)
        {
            LoadList[i] = Mylist[i];
            UnLoadList[i] = Mylist[i];
        }
    }

    void Start()
    {
        // OnTriggerEnter and OnTriggerExit fire only for trigger colliders, so the flag is
        // switched on at startup.
        if (!GetComponent<BoxCollider>().isTrigger)
        {
            gameObject.GetComponent<BoxCollider>().isTrigger = true;
        }

    }
    void OnTriggerEnter(Collider other) {
        if (ActiveTrigger == TriggerType.Enrty)
        {
            if (other.gameObject.CompareTag("mainTruck"))
            {
                Time.timeScale = 0;
                MissionManager.instance.MissionActive = false;
                UIManager.Instance.SetPanel("Crashed");
                StartCoroutine(LoadEnter());
            }
            if (DestroyActive)
            {
                if (other.gameObject.CompareTag("Finish"))
                {
                    // Objects tagged Finish are destroyed 0.2 seconds later whenever DestroyActive
                    // is set.
                    Destroy(other.gameObject, 0.2f);
                }
            }
            if (SpawnActive)
            {
                if (other.gameObject.CompareTag("mainTruck"))
                {
                    // SpawnContinue is read once, when LoadEnterAI begins.
                    SpawnContinue = true;
                    StartCoroutine(LoadEnterAI());
                }
            }
        }
    }
    IEnumerator LoadEnterAI()
    {
        if (SpawnContinue)
        {
            if (GetList != null)
            {
                // Each child is cloned at its own pose after a wait of SpawnTime, so three
                // children with SpawnTime 2 yield clones at 2, 4 and 6 seconds. The originals stay
                // in place.
                foreach (Transform child in GetList.transform)
                {
                    yield return new WaitForSeconds(SpawnTime);
                    Instantiate(child.gameObject, child.transform.position, child.transform.rotation);
                }
                    
                StopCoroutine(LoadEnterAI());
            }
            else
            {
                StopCoroutine(LoadEnterAI());
            }
        }
        else
        {
            StopCoroutine(LoadEnterAI());
        }
    }
    IEnumerator LoadEnter()
    {

        if (Load)
        {
            // The first element's state gates the whole pass, and items are activated one per
            // SpawnTime. If both Load and UnLoad are set, the load pass finishes before the unload
            // pass begins.
            if (LoadList[0].activeInHierarchy == false)
                for (int i = 0; i < LoadList.Length; i++)
                {
                    yield return new WaitForSeconds(SpawnTime);
                    LoadList[i].SetActive(true);
                }
        }

        if (UnLoad)
        {
            // This pass iterates LoadList; after GetObjectList, both arrays hold the same objects.
            if (LoadList[0].activeInHierarchy == true)
                for (int i = 0; i < LoadList.Length; i++)
                {
                    yield return new WaitForSeconds(SpawnTime);
                    LoadList[i].SetActive(false);
                }

        }
        StopCoroutine(LoadEnter());
    }

    void OnTriggerExit(Collider other) {
        if (ActiveTrigger == TriggerType.Exit)
        {
            if (other.gameObject.CompareTag("mainTruck"))
            {
                StartCoroutine(LoadEnterAI());
                DestroyOn = true;
                StartCoroutine(LoadExit());
            }
            if (DestroyActive)
            {
                if (other.gameObject.CompareTag("Finish"))
                {
                    Destroy(other.gameObject, 0.2f);
                }
            }
            if (SpawnActive)
            {
                if (other.gameObject.CompareTag("mainTruck"))
                {
                    SpawnContinue = false;
                }
            }
        }            
    }

    /// <summary>
    /// Runs the same load and unload steps as LoadEnter, but is started from the exit callback.
    /// </summary>
    IEnumerator LoadExit()
    {

        if (Load)
        {
            if (LoadList[0].activeInHierarchy == false)
                for (int i = 0; i < LoadList.Length; i++)
                {
                    yield return new WaitForSeconds(SpawnTime);
                    LoadList[i].SetActive(true);
                }
        }

        if (UnLoad)
        {
            if (LoadList[0].activeInHierarchy == true)
                for (int i = 0; i < LoadList.Length; i++)
                {
                    yield return new WaitForSeconds(SpawnTime);
                    LoadList[i].SetActive(false);
                }

        }
        StopCoroutine(LoadExit());
    }

}
