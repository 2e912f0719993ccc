/*
 * Counts passengers and accumulates bad points, then turns their ratio into a score of 1 to 3
 * stars.
 */
using UnityEngine;

public class LevelProgress : MonoBehaviour {

	public int totalPassangersCount;
	public float badPoints;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void AddPassanger()
	{
		totalPassangersCount ++;
	}

	public void AddBadPoints(float count)
	{
		badPoints += count;
	}

    public int CalculateStars()
    {
        // Zero bad points become float.Epsilon, which makes the ratio huge. For 3 passengers p is
        // 300: 20 bad points give 15 (three stars), 40 give 7.5 (two) and 100 give 3 (one).
        if (badPoints == 0) badPoints = float.Epsilon;

		int result = 0;
		float p = totalPassangersCount * 100;

		if (p / badPoints >= 10)
		{
			result = 3;
		}
		else if (p / badPoints >= 5)
		{
			result = 2;
		}
		else 
		{
			result = 1;
        }
        return result;
    }
}
