/*
 * At start, maps its own object name, spiderline1 to spiderline6, to index 0–5. When the object
 * named player enters its trigger, it adds five points, shows the +5 toast, marks
 * Global.SpiderState at that index and moves itself to that lane's spider x at y = 1920.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpiderLine : MonoBehaviour {
	private Image line;
	private GameObject spiderLine;

	private int spideIndex;
	void Start () {
        line = this.GetComponent<Image>();

        string name = line.name;
        // Any other name leaves the index at its default of 0.
        if (name.Equals("spiderline1")) {
            spideIndex = 0;
        }
        if (name.Equals("spiderline2")) {
            spideIndex = 1;
        }
        if (name.Equals("spiderline3")) {
            spideIndex = 2;
        }
        if (name.Equals("spiderline4")) {
            spideIndex = 3;
        }
        if (name.Equals("spiderline5")) {
            spideIndex = 4;
        }
        if (name.Equals("spiderline6")) {
            spideIndex = 5;
        }
        Debug.Log("蜘蛛线的名称：" + name + " index : " + spideIndex);
    }
	
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D collision) {
		if (collision.name.Equals("player")) {
			Debug.Log("蜘蛛挂掉");

			Global.score += 5;
			//找到player显示得分增加
			GameObject.Find("CanvasPlayer/player").GetComponent<Player>().ShowScoreAddToast(5);

			Global.SpiderState[spideIndex] = true;

			line.transform.position = new Vector3(Global.XSpiderPosArr[spideIndex], 1920f, 0);
		}
	}
}
