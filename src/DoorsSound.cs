/*
 * Keeps one scene-wide instance that plays the door-opening and door-closing audio sources on
 * request.
 */
using UnityEngine;
public class DoorsSound : MonoBehaviour
{
	public static DoorsSound Instance;
	public AudioSource open;
	public AudioSource close;
	private void Awake()
	{
		// A second copy removes only this component, so its GameObject and audio sources stay.
		if (Instance)
		{
			Destroy(this);
		}
		else
		{
			Instance = this;
		}
	}
	private void Start()
	{
	}
	private void Update()
	{
	}
	public void PlayOpen()
	{
		open.Play();
	}
	public void PlayClose()
	{
		close.Play();
	}
}
