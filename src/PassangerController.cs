/*
 * Moves one passenger through four states: wandering on the station, walking into the stopped
 * train, riding inside, and walking back out. The AI character follows a single target transform,
 * so every move is made by reparenting or repositioning that transform. Update boards the
 * passenger when doors open on a stopped train, cancels boarding if the doors close, freezes
 * riders and picks new wander spots on a timer. OnReach hands a boarded passenger to the train's
 * holder, and GoAway walks it to an exit and back to a station.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PassangerController : MonoBehaviour
{

    public bool canGoToTrain;

    AICharacterControl ai;

    public Transform target;

    Train train;

	public float idleDelay;
	float idleLastTime;

    float dist;

    bool taken;

    public Collider col;
    public Station station;

    public PState state;

    Vector3 lastPosition;

	public Transform exitPoint;
	
	public bool exitPointReached = false;

    public enum PState
    {
        idleOutside,
        goingInside,
        idleInside,
        goindOutside
    }

    void Awake()
    {
        ai = GetComponent<AICharacterControl>();
        ai.enabled = false;


        // The follow target is created once here and reused for the passenger's whole life.
        GameObject g = new GameObject();
        target = g.transform;

        ai.SetTarget(target);
    }

	void Start(){
		// The integer overload is used, so the first wander starts after 0, 1 or 2 seconds.
		idleDelay = Random.Range (0,3);
		
	}

    /// <summary>
    /// Parenting the target under t at local zero keeps it on t as t moves, for example a spot
    /// inside a moving train.
    /// </summary>
    public void SetTarget(Transform t)
    {
        target.parent = null;
        target.parent = t;
        target.localPosition = Vector3.zero;
	}

    void SetTarget(Vector3 pos)
    {
        target.parent = null;
        target.position = pos;
    }

    void GoInside()
    {
        if (state == PState.idleOutside)
        {
            // Nothing in this class sets taken back to false, so Update starts boarding at most
            // once.
            taken = true;
            state = PState.goingInside;
            var trnsf = GameController.Instance.GetNearestTarget(transform.position);
            SetTarget(trnsf);
            train = trnsf.GetComponentInParent<Train>();
        }

    }

    void Update()
    {
        if (canGoToTrain && !taken && GameController.Instance.IsTrainStopped && DoorsController.Instance.isOpenDoors())
        {
            GoInside();
        }

        if (state == PState.idleInside)
        {
            // Movement since the last frame between 1/15 of agent speed and full agent speed keeps
            // the passenger active; otherwise it stops.
            if (ai.agent)
            {
                var d = (transform.localPosition - lastPosition).magnitude;
                if (d < ai.agent.speed/15f
                    || d > ai.agent.speed)
                {
                    Disable();
                }
            }
            else
            {
                Disable();
            }
            lastPosition = transform.localPosition;
        }

        // Doors closing mid-walk send the passenger back to a random spot outside. Clearing
        // canGoToTrain stops it retrying until something sets the flag again.
        if (state == PState.goingInside
            && !DoorsController.Instance.isOpenDoors())
        {    
                SetTarget(GetTargetPosition());
                state = PState.idleOutside;
                canGoToTrain = false;
        }

		if (state == PState.idleOutside) {
			if(Time.timeSinceLevelLoad > idleLastTime + idleDelay){
				idleLastTime = Time.timeSinceLevelLoad;
				// Later waits are 1 to 4 whole seconds, because the integer Range excludes 5.
				idleDelay = Random.Range(1,5); 
				var idleTarget = GetTargetPosition ();
				ai.enabled = true;
				SetTarget(idleTarget);
				
			}

		}

    }


    /// <summary>
    /// Gets the target position.
    /// </summary>
    /// <returns>The target position.</returns>
    Vector3 GetTargetPosition()
    {
        var result = new Vector3();
        // Without a collider the point is taken from the station's box: a colliderSize.x of 4 puts
        // x within 2 units of the box centre. In both cases y is replaced by the passenger's own
        // height.
        if (col) {
            result = Utils.GetRandomPositionInsideCollider (col);
        }
		else{
            var pos = (station.transform.position + station.colliderPosition);
            result = new Vector3(pos.x + Random.Range(-station.colliderSize.x / 2, station.colliderSize.x / 2),
            pos.y + Random.Range(-station.colliderSize.y / 2, station.colliderSize.y / 2),
            pos.z + Random.Range(-station.colliderSize.z / 2, station.colliderSize.z / 2));

        }


        result.y = transform.position.y;
        return result;

    }

    void Enable()
    {
        if (ai.agent)
            ai.agent.enabled = true;
        GetComponent<Rigidbody>().isKinematic = false;
        ai.character.enabled = true;
        ai.character.GetComponent<Animator>().enabled = true;
        ai.GetComponent<Collider>().enabled = true;
        ai.enabled = true;

    }

    /// <summary>
    /// Switches off navigation, physics, animation and collision so the rider stays put; Enable
    /// reverses each of these steps.
    /// </summary>
    void Disable()
    {
        if(ai.agent)
            ai.agent.enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
        ai.character.enabled = false;
        ai.character.GetComponent<Animator>().enabled = false;
        ai.GetComponent<Collider>().enabled = false;
        ai.enabled = false;
    }

    public void OnReach()
    {
        if (state == PState.goingInside)
        {
            state = PState.idleInside;
            train.holder.OnPassangerComes(this);
            station.passangers.Remove(this);
        }
    }

	public IEnumerator GoAway(Transform exit){

		Enable ();
		exitPoint = exit;
		SetTarget(exitPoint);

		while (!exitPointReached) {
			// Checked once per frame; within 0.5 units the passenger counts as out and is sent to
			// its station. If exitPointReached is already true, the loop never runs.
			if((exitPoint.position - transform.position).magnitude < 0.5f){
				exitPointReached = true;
				GoToStation(station);
			}
			yield return null;
		}
	}


    public void GoToStation(Station station)
    {
        if (station.spawnPoints.Length > 0)
        {

            var points = new List<Transform>(station.spawnPoints);
            Utils.TransformDistanceCompararer tdc = new Utils.TransformDistanceCompararer(transform.position);
            points.Sort(tdc);
            SetTarget(points[0]);

        }

        if (station.spawner.Length > 0)
        {

            var goupedSpawners = new List<Transform>();        
            foreach (var item in station.spawner)
            {
                goupedSpawners.Add(item.transform);
            }
            // Picks the spawner nearest by squared distance and wanders within its collider. With
            // no spawners col is cleared and the station box is used instead.
            goupedSpawners.Sort((c1, c2) => (transform.position - c1.position).sqrMagnitude.CompareTo((transform.position - c2.position).sqrMagnitude));
            var spawnerSelected = goupedSpawners[0].GetComponent<PassangerSpawner>();
            col = spawnerSelected.col;
        }
        else {
            col = null;
        }
        SetTarget(GetTargetPosition());
        state = PState.idleOutside;
    }
}
