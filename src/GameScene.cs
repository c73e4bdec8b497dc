/*
 * A-button presses and pointer clicks raise one shared counter. An A press that takes it past 10,
 * or a click that takes it past 20, resets it and loads MultiplayerConnection.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class GameScene : MonoBehaviour,IAButtonDown,IPointerClickHandler {
	private int counter;

	public void OnAButtonDown(PointerEventData pointerData) {
		counter++;
		if(counter > 10){
			counter = 0;
			SceneManager.LoadScene("MultiplayerConnection");
		}
		
	}

	public void OnPointerClick(PointerEventData eventData) {
		counter++;
		if(counter > 20){
			counter = 0;
			SceneManager.LoadScene("MultiplayerConnection");
		}
	}

	
	void Start(){}
}
