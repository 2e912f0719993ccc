/*
 * Component with empty Start and Update; it adds no behaviour of its own.
 */
using UnityEngine;
public class StationPassangerCol : MonoBehaviour
{
	private void Start()
	{
	}
	private void Update()
	{
	}
}
