/*
 * Key-binding button. Hovering an unmapped entry, or clicking, makes it the selection, and while
 * it is selected each key event in OnGUI is stored for the input named after this object and the
 * key set is refreshed. A text feed logs the keys involved. Colours show the state: blue while
 * waiting for a key, green when mapped, white when unmapped.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Mapping : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler,IPointerClickHandler
{

    public TextMesh textFeed;
    public GameObject selectedGameObject;
    private int count;

    void Start()
    {
        selectedGameObject = null;
            
        if (InputComponents.IsAllMapped())
        {
            gameObject.GetComponent<Image>().color = Color.green;
            Debug.Log("mapped");
        }
    }

    public void LogtextFeed(object feed)
    {
        // After more than six entries, Remove drops everything from the first newline on. Each
        // entry begins with a newline, so this clears the logged entries and restarts the count.
        if(count>6)
        {
            textFeed.text = textFeed.text.Remove(textFeed.text.IndexOf(System.Environment.NewLine));
            count = 0;
        }
        textFeed.text += System.Environment.NewLine + feed + " currently used ";
        count++;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        Debug.Log("nagenter");
        LogtextFeed(InputComponents.GetCodeKey(gameObject.name));

        // On hover, only an entry with no stored preference or no key becomes the selection;
        // mapped entries are left alone.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString(gameObject.name)) || InputComponents.GetCodeKey(gameObject.name) == KeyCode.None)
        {
            gameObject.GetComponent<Image>().color = Color.blue;
            selectedGameObject = this.gameObject;
            Debug.Log("null " + selectedGameObject.name);
        }

        else
            return;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        gameObject.GetComponent<Image>().color = Color.green;
        textFeed.text = string.Empty;
        count = 0;
        selectedGameObject = null;
        Debug.Log(selectedGameObject + " " + InputComponents.IsAllMapped());

        if (string.IsNullOrEmpty(PlayerPrefs.GetString(gameObject.name)) || InputComponents.GetCodeKey(gameObject.name) == KeyCode.None)
        {
            gameObject.GetComponent<Image>().color = Color.white;
        }
        else
        {
            gameObject.GetComponent<Image>().color = Color.green;
        }
    }

    void OnGUI()
    {
        // OnGUI can run several times per frame, and each key event while selected overwrites the
        // binding.
        if (selectedGameObject != null)
        {
            Event e = Event.current;
            if (e.isKey && e.keyCode != KeyCode.None)
            {
                LogtextFeed(e.keyCode);
                InputComponents.SetCodeKey(selectedGameObject.name,e.keyCode);
                InputComponents.SetKeys();
                gameObject.GetComponent<Image>().color = Color.green;
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        selectedGameObject = this.gameObject;
        gameObject.GetComponent<Image>().color = Color.blue;
    }
}
