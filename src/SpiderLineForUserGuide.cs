/*
 * Tutorial spider line. When PlayerGuide enters its trigger, it shows the +5 toast, marks the
 * tutorial spider dead and destroys itself. It adds no score.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpiderLineForUserGuide : MonoBehaviour {
    private Image line;
    private GameObject spiderLine;
    private int spideIndex;

    void Start () {
        line = this.GetComponent<Image>();
    }
	
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D collision) {
        if (collision.name.Equals("PlayerGuide")) {
            Debug.Log("蜘蛛挂掉");
            //找到player显示得分增加
            
            GameObject.Find("CanvasUserGuide/PlayerGuide").GetComponent<PlayerGuide>().ShowScoreAddToast(5);

            GameObject.Find("CanvasUserGuide/spider").GetComponent<SpiderForUserGuide>().SetSpiderIsDead(true);

            // Destroying the object removes the trigger, so it cannot fire a second time.
            Destroy(gameObject);
        }
    }
}
