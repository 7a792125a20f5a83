using UnityEngine;

public class AnimatorTest : MonoBehaviour {
    Animator animator;
    
	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {

        // Skips objects without an Animator; otherwise sets isUp every frame.
        if (animator)
        {
            Debug.Log("设置向上");
            animator.SetBool("isUp", true);
        }
	}
}
