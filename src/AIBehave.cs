/*
 * Sends this object's NavMeshAgent toward Target once, at start, with a random speed; the
 * destination is not updated afterwards.
 */
using UnityEngine;
using UnityEngine.AI;
using EVP;

//<summary>
//This Class Handles AI Agent Destination.
//</summary>

[RequireComponent(typeof(NavMeshAgent))]
public partial class AIBehave : MonoBehaviour
{
    [Header("Destination")]
    public Transform Target;

    private NavMeshAgent agent;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        // The float range is inclusive, so the speed is anywhere from 4 to 5.
        agent.speed = Random.Range(4f, 5f);
        agent.SetDestination(Target.position);
    }
}
