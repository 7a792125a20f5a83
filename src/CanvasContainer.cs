/*
 * Clears the listed creature objects from this canvas and resets the spider lines.
 * destroyWormsOnScreen walks the direct children. It destroys any child whose name contains one of
 * the creature names. It moves each spiderline1 to spiderline6 back to its start position.
 */
using UnityEngine;

public class CanvasContainer : MonoBehaviour
{
	private int spideIndex;

	void Start () {
		
	}

	void Update () {
		
	}

	public void destroyWormsOnScreen(){
		foreach (Transform child in this.transform) {
			// Contains matches substrings, so clone names such as "Bee(Clone)" match too. "Bee"
			// also matches the Beetle names.
			if (child.name.Contains ("BeetleCommon")||child.name.Contains("TreeSnake")
			   || child.name.Contains("Spider")||child.name.Contains("BeetleHorn")
			   ||child.name.Contains("Grasshopper")||child.name.Contains("Bee")) {
				// Destroy takes effect after the current frame, so the loop goes on over the
				// unchanged child list.
				Destroy (child.gameObject);
			}
			// spiderlineN uses Global.XSpiderPosArr[N-1] for x and y = 1920. So spiderline3 goes
			// to XSpiderPosArr[2].
			if (child.name.Equals ("spiderline1")) {
				spideIndex = 0;
				child.transform.position = new Vector3 (Global.XSpiderPosArr [spideIndex], 1920, 0);
			} 
			if (child.name.Equals ("spiderline2")) {
				spideIndex = 1;
				child.transform.position = new Vector3 (Global.XSpiderPosArr [spideIndex], 1920, 0);
			}

			if (child.name.Equals ("spiderline3")) {
				spideIndex = 2;
				child.transform.position = new Vector3 (Global.XSpiderPosArr [spideIndex], 1920, 0);
			} 
			if (child.name.Equals ("spiderline4")) {
				spideIndex = 3;
				child.transform.position = new Vector3 (Global.XSpiderPosArr [spideIndex], 1920, 0);
			} 
			if (child.name.Equals ("spiderline5")) {
				spideIndex = 4;
				child.transform.position = new Vector3 (Global.XSpiderPosArr [spideIndex], 1920, 0);
			}

			if (child.name.Equals ("spiderline6")) {
				spideIndex = 5;
				child.transform.position = new Vector3 (Global.XSpiderPosArr [spideIndex], 1920, 0);
			} 
		}
	}
}
