using UnityEngine;

/// <summary>
/// Drives the NavMeshAgent between randomly chosen points without stopping.
/// </summary>
public class NavmeshPathFinding : MonoBehaviour {


	NavMeshAgent agent;

	public bool  Reached;
	public GameObject[] RandomPositions;

	// Use this for initialization
	void Start () {

		agent = GetComponent<NavMeshAgent>();

		agent.SetDestination(RandomPositions[Random.Range(0, RandomPositions.Length)].transform.position);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// remainingDistance can read 0 before a path finishes computing, so it is read only once
		// the path is ready.
		if (!agent.pathPending && agent.remainingDistance <= 0)
		{
			Reached=true;
		}

		if(Reached)
		{
			PathFinding ();
			Reached =false;

		}


	}
	
	public void PathFinding()
	{
			agent.SetDestination(RandomPositions[Random.Range(0, RandomPositions.Length)].transform.position);

	}
}
