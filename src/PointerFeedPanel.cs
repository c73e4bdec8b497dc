/*
 * Writes each drag into a UI text as a numbered line and appends Click to the text on each click,
 * with Start emptying the text first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PointerFeedPanel : MonoBehaviour, IPointerClickHandler, IDragHandler
{

    public Text textFeed;
    bool isPressed;
    int count;
    public void LogtextFeed(object feed)
    {
        if (count > 6)
        {
            // Remove drops everything from the first line break onward, so the eighth log, after
            // counts 0 to 6, wipes all logged lines and numbering restarts at 0.
            textFeed.text = textFeed.text.Remove(textFeed.text.IndexOf(System.Environment.NewLine));
            count = 0;
        }

        textFeed.text += System.Environment.NewLine + feed + " count: " + count;
        count++;
    }

    public void OnDrag(PointerEventData eventData) => LogtextFeed("Drag");
    public void OnPointerClick(PointerEventData eventData) => textFeed.text += "Click";

    // Start is called before the first frame update
    void Start()
    {
        isPressed = false;
        textFeed.text = string.Empty;
    }
}
