using UnityEngine;
using System;

/// <summary>
/// Spawns a coin prefab at random times and places. Each frame a countdown runs down. When it
/// reaches zero, a coin appears at one of six fixed x columns and a random y.
/// </summary>
public class CreatCoins : MonoBehaviour 
{
	private GameObject coins;
	private int[] xpositon = new int[] { -460, -260, -100, 100, 260, 460 };
	private float creatTime = 5f;
	private int X = 98;
	private int Y;
	void Start () {
		
	}
	void Update () {
		creatTime = creatTime - Time.deltaTime;
		if (creatTime <= 0)
		{	
			// The integer Range leaves out its upper bound, so the next wait is 1 to 9 whole
			// seconds.
			creatTime = UnityEngine.Random.Range (1, 10);
			GameObject coin = (GameObject) Resources.Load ("Prefabs/coins"); 
			coins = Instantiate (coin);
			X = xpositon[UnityEngine.Random.Range(0,xpositon.Length)];
			Debug.Log("X位置："+X);
			// The float range gives a y between -850 and 850. The bounds are given high to low.
			coins.transform.position = new Vector3 (X, UnityEngine.Random.Range (850f, -850f), 0);
		}
	}
}
