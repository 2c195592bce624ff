/*
 * Shows textBox only while the pointer is over this UI element. The pointer handlers set
 * mouseOver, and Update applies it every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class infoText : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {


    public GameObject textBox;
    private int timer;
    private bool mouseOver;

    void Update()
    {
        if (mouseOver == true)
            textBox.SetActive(true);
        else
            textBox.SetActive(false);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        mouseOver = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        mouseOver = false;
    }
}
