/*
 * Makes a UITexture drift among eight fixed colours: each frame eases toward a target, and after a
 * random real-time delay up to MaxInterval a new target is picked. Disabling resets it to white.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadingBackgroundColor : MonoBehaviour {
	UITexture tex;
	Color currentColor;
	Color nextColor;
	List<Color> colors;
	
	public float MaxInterval = 1f;
	float delay;	
	float lastTimeChangedColor;

	// Use this for initialization
	void Start () {
		tex = GetComponent<UITexture>();
		currentColor = tex.color;
		colors = new List<Color>();
		colors.Add(Color.blue);
		colors.Add(Color.cyan);
		colors.Add(Color.green);
		colors.Add(Color.grey);
		colors.Add(Color.magenta);
		colors.Add(Color.red);
		colors.Add(Color.white);
		colors.Add(Color.yellow);
		NextColor();
	}
	
	// Update is called once per frame
	void Update () {
		// Lerp by deltaTime closes about 1/60 of the gap per frame at 60 fps, so the colour nears
		// the target without reaching it.
		currentColor = Color.Lerp(currentColor, nextColor, Time.deltaTime);

		if (Time.realtimeSinceStartup > lastTimeChangedColor + delay)
		{
			NextColor();
		}

		tex.color = currentColor;
	}

	void NextColor()
	{
		delay = Random.Range(0f, MaxInterval);
		lastTimeChangedColor = Time.realtimeSinceStartup;
		nextColor = GetRandomColor();
	}

	Color GetRandomColor()
	{
		return colors[Random.Range(0, colors.Count)];
	}

	void OnDisable()
	{
		if (tex){
			tex.color = Color.white;
		}
	}
}
