/*
 * Toggles the turret's selection on a left click while the cursor is over it, showing the circle
 * and setting the Animator's active flag to match.
 */
using UnityEngine;

public class turret : MonoBehaviour
{
    public GameObject circle;
    private bool selected;
    private Animator turretAnimator;

	// Use this for initialization
	void Start ()
    {
        turretAnimator = GetComponent<Animator>();
	}

    void OnMouseOver()
    {
        if (Input.GetMouseButtonDown(0))
        {
            selected = !selected;
            circle.SetActive(selected);
            turretAnimator.SetBool("active", selected);
        }
    }
}
