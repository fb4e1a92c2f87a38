/*
 * Spawns a copy of StaticPref at start and marks it and its direct children static, logging the
 * flag.
 */
using UnityEngine;

public partial class StaticObject : MonoBehaviour
{
    [Header("Static Prefab")]
    public GameObject StaticPref;

    private GameObject PrefRef;


    void Start()
    {

        MakeStatic();
    }

    public void MakeStatic()
    {
        PrefRef = Instantiate(StaticPref);

        // Both branches log, so the message appears whether or not the flag needed setting.
        if(PrefRef.gameObject.isStatic == true)
        {
            Debug.Log("Static = " + PrefRef.gameObject.isStatic);
        }
        else
        {
            PrefRef.gameObject.isStatic = true;
            Debug.Log("Static = " + PrefRef.gameObject.isStatic);
        }

        // Only direct children are marked; deeper descendants keep their own flag.
        for (int i = 0; i < PrefRef.transform.childCount; i++)
        {
            PrefRef.transform.GetChild(i).gameObject.isStatic = true;
        }
       
    }
    
    
   
    
}
