using UnityEngine;

public class BarrierController : MonoBehaviour
{
	/// <summary>
	/// Follower count the player needs before this barrier can be opened; also shown on the sign.
	/// </summary>
	public int nFollowers = 3;
	public GameObject icon;
	public TextMesh textMesh;
	public Transform movingBarrier;
	public float moveSmoothing = 0.15f;
	float barrierAngle = -90f;
	bool active = false;
	BoxCollider col;

    // Start is called before the first frame update
    void Start()
    {
		textMesh.text = nFollowers.ToString();
		col = GetComponent<BoxCollider>();
    }

    // Update is called once per frame
    void Update()
    {
		if(active) {
			// Eases the angle toward -180 by 15% of the gap each frame, so it slows as it closes
			// in and never lands exactly on -180.
			barrierAngle = Mathf.Lerp(barrierAngle, -180f, moveSmoothing);
			movingBarrier.localRotation = Quaternion.Euler(barrierAngle, 0, 0);
		}
    }

	public void Activate() {
		active = true;
		// Turning off the collider lets the player pass straight away, before the swing ends.
		col.enabled = false;
		icon.SetActive(false);
	}
}
