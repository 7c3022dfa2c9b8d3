/*
 * Tips the object about its local X axis once activated. The fall speed grows each frame until the
 * angle passes 90 degrees and is clamped there.
 */
using UnityEngine;

public class DeadTreeController : MonoBehaviour
{
	public float fallKick = 1f;
	public float fallGravity = 0.1f;
	bool falling = false;
	float speed = 0f;
	float treeAngle;
	ActionTrigger trigger;

    // Start is called before the first frame update
    void Start()
    {
		trigger = GetComponentInChildren<ActionTrigger>();
    }

    // Update is called once per frame
    void Update()
    {
        if(falling) {
			speed += fallGravity;
			MoveTree();
			// With fallKick 1 and fallGravity 0.1 the steps are 1.1, 1.2 and so on, so the angle
			// first passes 90 on the 34th frame.
			if(treeAngle > 90f) {
				treeAngle = 90f;
				speed = 0;
				MoveTree();
				falling = false;
			}
		}
    }

	public void Activate() {
		falling = true;
		speed = fallKick;
	}

	void MoveTree() {
        treeAngle += speed;
		transform.localRotation = Quaternion.Euler(new Vector3(
			treeAngle,
			transform.localRotation.eulerAngles.y,
			transform.localRotation.eulerAngles.z
		));
    }

	public void Respawn() {
		treeAngle = 0;
		speed = 0;
		MoveTree();
		falling = false;
		trigger.gameObject.SetActive(true);
	}
}
