/*
 * Spawns the player train at scene start, giving the chosen spawner the main and carriage prefabs
 * at the same index. The static currentSpawner is also read elsewhere; SoundManager gives idle
 * prompts only while it is below 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrainSpawnManager : MonoBehaviour {
	public static int currentSpawner = -1;
	public static int currentPrefab = -1;

	public bool debug;

	public List<TrainSpawner> spawners;
	public List<Train> mainPrefab;
	public List<Train> vagonPrefab;

	public TrainSpawner tutorialSpawner;
	public Train tutorialTrain;

	void Start() {
		currentSpawner = 0;
		currentPrefab = 0;

		if (currentSpawner != -1 && currentPrefab != -1) {
			spawners[currentSpawner].trainPrefab = mainPrefab[currentPrefab];
			spawners[currentSpawner].vagonPrefab = vagonPrefab[currentPrefab];
			spawners[currentSpawner].SpawnTrain();
		} else {
			if (Application.isEditor && debug) {
				return;
			}

			tutorialSpawner.trainPrefab = tutorialTrain;
			tutorialSpawner.SpawnTrain();
		}
	}
}
