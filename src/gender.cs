/*
 * Holds one flag marking a character as female; it is false unless set.
 */
using UnityEngine;

public class gender : MonoBehaviour {

    public bool female = false;
}
