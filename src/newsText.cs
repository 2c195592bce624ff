/*
 * Scrolls a news ticker line to the left and wraps it back with a new random headline from news
 * that differs from every other ticker in text. Hovering over a line stops it and disables the
 * newsText scripts of the other tickers, so all of them pause until the pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class newsText : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

    public Text[] text;
    public string[] news;


    bool ufoAttack;
    bool dinosaurAttack;
    bool buttonAlert;
    bool boxAlert;
    bool mouseOver;
    bool paperAlert;

    void Start() {
        GetComponent<Text>().text = news[Random.Range(0, news.Length)];

        // Each redraw sets i to -1 so every ticker is checked again. This loop finishes only if
        // news has more distinct headlines than there are other tickers.
        for (int i = 0; i < text.Length; i++) {
            if (text[i].gameObject != gameObject) {
                if (GetComponent<Text>().text == text[i].text) {
                    GetComponent<Text>().text = news[Random.Range(0, news.Length)];
                    i = -1;
                }
            }
        }
    }

    // Update is called once per frame
    void Update() {

        if (mouseOver == false) {
            // Moves 0.15 units left per frame, so the scroll speed follows the frame rate.
            GetComponent<RectTransform>().offsetMax -= new Vector2(0.15f, 0);
            GetComponent<RectTransform>().offsetMin -= new Vector2(0.15f, 0);
        }

        // Once the right edge passes -400, the line jumps back to fixed start offsets and takes a
        // new headline.
        if (GetComponent<RectTransform>().offsetMax.x <= -400) {
            GetComponent<RectTransform>().offsetMax = new Vector2(643, 7.5f);
            GetComponent<RectTransform>().offsetMin = new Vector2(420.36f, -9.04f);

            GetComponent<Text>().text = news[Random.Range(0, news.Length)];

            for (int i = 0; i < text.Length; i++) {
                if (text[i].gameObject != gameObject) {
                    if (GetComponent<Text>().text == text[i].text) {
                        GetComponent<Text>().text = news[Random.Range(0, news.Length)];
                        i = -1;
                    }
                }
            }

        }
    }

    public void OnPointerEnter(PointerEventData eventData) {
        for (int i = 0; i < text.Length; i++) {
            if (text[i].gameObject != gameObject) {
                text[i].GetComponent<newsText>().enabled = false;
                // mouseOver is set only when text holds another ticker, and it also stops this
                // line's own movement.
                mouseOver = true;
            }
        }
    }

    public void OnPointerExit(PointerEventData eventData) {
        for (int i = 0; i < text.Length; i++) {
            if (text[i].gameObject != gameObject) {
                text[i].GetComponent<newsText>().enabled = true;
                mouseOver = false;
            }
        }
    }

}
