/*
 * Runs the level HUD and the win and loss checks, and gives other scripts one shared instance for
 * the train and its passenger holders. Each frame Update refreshes the passenger and money labels,
 * plays a tween when money drops, and calls NGameMenu's OnLost or OnWon. The TrainPassangersHolder
 * list is cached: UpdateHolders fills it and GetNearestTarget fills it on first use, but the other
 * holder properties and methods read it without that check. StopTrain and StartTrain flip canMove
 * on every entry in trains.
 */
using UnityEngine;
using System.Collections.Generic;

#region GC

public class GameController : MonoBehaviour
{
    static GameController _instance;

    /// <summary>
    /// Returns the cached instance if there is one. Otherwise it uses the first GameController in
    /// the scene, and failing that it adds one to a new empty GameObject named _GameController.
    /// </summary>
    public static GameController Instance
    {
        get
        {
            if (_instance)
                return _instance;
            var gc = FindObjectOfType<GameController>();
            if (gc)
                _instance = gc;
            else
            {
                _instance = Utils.CreateEmpty(null).gameObject.AddComponent<GameController>();
                _instance.name = "_GameController";
            }
            return _instance;
        }
    }


    public UILabel passangersCountLabel;
    public UILabel moneyLabel;
    public UILabel moneyTweensLabel;

    UITweener[] moneyTweens;
    


    public int tickets;
    public int maxTickets;

    public int passangersTransfered;

    public int tutorialPassangersTransferedToWin;

    public int[] passangersTransferedToWin;

    /// <summary>
    /// A currentSpawner of -1 selects the tutorial goal. Any other value indexes
    /// passangersTransferedToWin, so it must lie within that array.
    /// </summary>
    public int currentpassangersTransferedToWin
    {
        get 
        {
            if (TrainSpawnManager.currentSpawner == -1)
                return tutorialPassangersTransferedToWin;
            return passangersTransferedToWin[TrainSpawnManager.currentSpawner];
        }
    }

    public int passangersCountTotal {
		get {
            int result = 0;
            holders.ForEach(h => result += h.count);
            return result;
        }
    }

	public int passangersMaxCount {
		get {
			int result = 0;
            holders.ForEach(h => result += h.capacity);
            return result;
		}
    }

    public int passangersToExitCount
    {
        get
        {
            int result = 0;
            holders.ForEach(h => result += h.passangersForRelease.Count);
            return result;
        }
    }

    public int vagonCount;

    public Train[] trains;

    public bool IsTrainStopped
    {
        get
        {
            return (Train.player.trainController.speed < 0.1f);
        }
    }

    List<TrainPassangersHolder> holders;

    /// <summary>
    /// Collects one target per holder, sorts them by squared distance to pos and returns the
    /// closest. With no holders the list is empty and result[0] throws.
    /// </summary>
    public Transform GetNearestTarget(Vector3 pos)
    {
        if (holders == null)
            UpdateHolders();

        var result = new List<Transform>();

        holders.ForEach(h => result.Add(h.GetTarget(pos)));

        var tc = new Utils.TransformDistanceCompararer(pos);
        result.Sort(tc);
        return result[0];
    }

    void Awake()
    {
    }



    
	void Start () {
	
	}

    float lastMoney = 0;

    void Update()
    {

        if (!NGameMenu.Instance)
            return;
        
        if (passangersCountLabel != null)
            passangersCountLabel.text = passangersTransfered + "/" + currentpassangersTransferedToWin;
        
        if (moneyLabel != null)
        {
            moneyLabel.text = Stats.Money.ToString();
            // Only a decrease plays the tween: lastMoney 500 and Money 420 make the label read
            // -80. Because lastMoney starts at 0, the first frame's money is not shown as a
            // change.
            if (Stats.Money < lastMoney)
            {
                moneyTweensLabel.text = (Stats.Money - lastMoney).ToString();
                moneyTweensLabel.gameObject.SetActive(true);

                // The tweens are fetched once, then restarted from the beginning on every later
                // drop.
                if (moneyTweens == null)
                    moneyTweens = moneyTweensLabel.GetComponents<UITweener>();
                foreach (var moneyTween in moneyTweens)
                {
                    moneyTween.ResetToBeginning();
                    moneyTween.PlayForward();
                }
            }
            lastMoney = Stats.Money;
        }


        // Both checks require the Normal state, so they do nothing while the menu is in any other
        // state.
        if (tickets >= maxTickets && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal)
        {
            NGameMenu.Instance.OnLost();
        }

        if (passangersTransfered >= currentpassangersTransferedToWin && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal)
        {
            if (Tutorial.isFirstTime)
            {
                Tutorial.isFirstTime = false;
            }
            NGameMenu.Instance.OnWon();
        }
    }

    public void UpdateHolders()
    {
        holders = new List<TrainPassangersHolder>(FindObjectsOfType<TrainPassangersHolder>());
    }

    /// <summary>
    /// Besides blocking movement on every train, this zeroes the player's vertical input.
    /// </summary>
    public void StopTrain()
    {
        Debug.Log("train stopped");
        foreach(var t in trains)
        {
            t.canMove = false;
        }
        Train.player.trainUserController.vertical = 0;
        
    }

    TrainSpawner GetSpawner(Vector3 pos)
    {
        var tc = new Utils.TransformDistanceCompararer(pos);
        var spawners = new List<TrainSpawner>(FindObjectsOfType<TrainSpawner>());
        var trans = new List<Transform>();
        spawners.ForEach(s => trans.Add(s.transform));
        trans.Sort(tc);
        return trans[0].GetComponent<TrainSpawner>();
    }

    public void StartTrain()
    {
        foreach (var t in trains)
        {
            t.canMove = true;
        }
	}


    public void GoToDepo()
    {
        // Loads the scene whose build index is one below the current one.
        Application.LoadLevel(Application.loadedLevel - 1);

    }

    public void MarkAllHoldersToRelease()
    {
        holders.ForEach(h => h.MarkPassangersForRelease());
    }

    public bool HasAnyHoldersToRelease()
    {
        foreach (var h in holders)
        {
            if (h.passangersForRelease.Count > 0)
                return true;
        }
        return false;
    }
}

#endregion
