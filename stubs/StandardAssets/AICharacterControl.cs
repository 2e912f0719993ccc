// Stand-in for Unity's Standard Assets third-person AI character: it hands its target's position
// to the NavMeshAgent beside it each frame. ThirdPersonCharacter has no logic here.
// Not Unity's code.
using UnityEngine;

public class ThirdPersonCharacter : MonoBehaviour { }

public class AICharacterControl : MonoBehaviour
{
	public NavMeshAgent agent { get; private set; }
	public ThirdPersonCharacter character { get; private set; }
	public Transform target;

	void Awake()
	{
		agent = GetComponent<NavMeshAgent>();
		character = GetComponent<ThirdPersonCharacter>();
	}

	void Update()
	{
		if (target != null)
			agent.SetDestination(target.position);
	}

	public void SetTarget(Transform target)
	{
		this.target = target;
	}
}
