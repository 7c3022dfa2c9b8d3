/*
 * Lights an interaction symbol: PlayerController calls Active every physics step while inside the
 * trigger, and Update switches back to the inactive material once activeTime passes with no call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ActionTrigger : MonoBehaviour
{
	public MeshRenderer actionSymbol;
	public Material activeMaterial;
	public Material inactiveMaterial;
	public BulldozerController bulldozer;
	public DeadTreeController deadTree;
	public BarrierController barrier;
	float lastActive;
	float activeTime = 0.1f;

	public void Active() {
        lastActive = Time.time;
		actionSymbol.material = activeMaterial;
    }

    // Update is called once per frame
    void Update() {
		// With activeTime 0.1, a call at time 5.0 keeps the active material until just after 5.1.
		if(Time.time > lastActive + activeTime) {
			actionSymbol.material = inactiveMaterial;
		}
    }
}
