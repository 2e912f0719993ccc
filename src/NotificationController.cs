/*
 * Plays a sound cue when the transferred-passenger count, the ticket count or the coin counter
 * changes. It does this by polling those values each frame and comparing them with the last values
 * seen.
 */
using UnityEngine;
public class NotificationController : MonoBehaviour
{
	public static NotificationController Instance;
	public AudioSource money;
	public AudioSource passangers;
	public AudioSource tickets;
	public UICoinCounter counter;
	private int lastPassangers;
	private int lastTickets;
	private int lastCoins;
	private void Awake()
	{
		if (Instance)
		{
			Destroy(this);
		}
		else
		{
			Instance = this;
		}
		// The counter is looked up in Awake so that Start can read its value.
		counter = FindObjectOfType<UICoinCounter>();
	}
	private void Start()
	{
		// Taking a baseline here keeps the starting values from playing cues on the first frame.
		lastPassangers = GameController.Instance.passangersTransfered;
		lastTickets = GameController.Instance.tickets;
		lastCoins = counter.goldCountValue;
	}
	private void Update()
	{
		if (GameController.Instance.passangersTransfered != lastPassangers)
		{
			passangers.Play();
			// Storing the new value makes each change play its cue once, whether the value rose or
			// fell.
			lastPassangers = GameController.Instance.passangersTransfered;
		}
		if (GameController.Instance.tickets != lastTickets)
		{
			tickets.Play();
			lastTickets = GameController.Instance.tickets;
		}
		if (counter.goldCountValue != lastCoins)
		{
			money.Play();
			lastCoins = counter.goldCountValue;
		}
	}
}
