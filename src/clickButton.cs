/*
 * Routes contact with a trigger collider tagged "Button" to the assigned worker's handler for its
 * role, or to the robot when no worker is set.
 */
using UnityEngine;
using UnityEngine.UI;
public class clickButton : MonoBehaviour {
	public worker theWorker;
	public robot theRobot;
	void OnTriggerEnter (Collider button)
	{

		if (button.gameObject.tag == "Button") {
			
			if (theWorker != null) {
				if (!theWorker.isResearcher && !theWorker.isFactoryWorker) {
					theWorker.clickButton (button.gameObject);
				} else if (theWorker.isResearcher) {
					theWorker.clickResearch (button.gameObject);
				} else if (theWorker.isFactoryWorker) {
					theWorker.ClickFactoryButton (button.gameObject);
				}
			} else {
				theRobot.clickButton (button.gameObject);
			}
		}
	}
}
