/*
 * Shows the sprite of the piece the local player selects in this object's UI Image. Start picks
 * the first sprite, reads the local team from HumanPlayer and registers the select and deselect
 * handlers with GameBoardManager; OnSelectPiece chooses the sprite for the selected tag, and
 * Update copies that choice to the Image every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PiecePooling : MonoBehaviour
{
    /// <summary>
    /// The sprite to show; Start replaces whatever the inspector assigns with imageList[0].
    /// </summary>
    public Sprite feedText;
    /// <summary>
    /// Ordered to match the switch below: index 0 is Flag, 1 Spy, 2 Private and so on up to 14 for
    /// 5StarGeneral, so every tag needs at least 15 entries to display.
    /// </summary>
    public List<Sprite> imageList;

    private Image imagetoreplace;
    private Image image;
    private bool thisTeam;

    private void Start()
    {
        imagetoreplace = null;
        thisTeam = false;
        feedText = imageList[0];
        thisTeam = HumanPlayer.Instance.isTeamWhite;

        GameBoardManager.OnSelectPiece += OnSelectPiece;
        GameBoardManager.OnDeselectPiece += OnDeselectPiece;
    }

    private void Update()
    {
        // The component is fetched and the sprite assigned every frame, so a choice made in
        // OnSelectPiece shows on the next Update.
        imagetoreplace = gameObject.GetComponent<Image>();
        imagetoreplace.sprite = feedText;
    }

    private void OnDestroy()
    {
        GameBoardManager.OnSelectPiece -= OnSelectPiece;
        GameBoardManager.OnDeselectPiece -= OnDeselectPiece;
    }

    private void OnSelectPiece(string selectedPieceTag, bool selectedPieceTeam)
    {
        Debug.Log(selectedPieceTag);
        // Selecting a piece of the other team leaves the sprite unchanged.
        if (thisTeam == selectedPieceTeam)
        {
            // A tag with no case keeps the previous sprite.
            switch (selectedPieceTag)
            {
                case "Flag":
                    feedText = imageList[0];
                    break;

                case "Spy": //display correct selected piece sprite
                    feedText = imageList[1];
                    break;

                case "Private":
                    feedText = imageList[2];
                    break;

                case "Sergeant":
                    feedText = imageList[3];
                    break;

                case "2ndLieutenant":
                    feedText = imageList[4];
                    break;

                case "1stLieutenant":
                    feedText = imageList[5];
                    break;

                case "Captain":
                    feedText = imageList[6];
                    break;

                case "Major":
                    feedText = imageList[7];
                    break;

                case "LtColonel":
                    feedText = imageList[8];
                    break;

                case "Colonel":
                    feedText = imageList[9];
                    break;

                case "1StarGeneral":
                    feedText = imageList[10];
                    break;

                case "2StarGeneral":
                    feedText = imageList[11];
                    break;

                case "3StarGeneral":
                    feedText = imageList[12];
                    break;

                case "4StarGeneral":
                    feedText = imageList[13];
                    break;

                case "5StarGeneral":
                    feedText = imageList[14];
                    break;
            }
        }
    }

    /// <summary>
    /// Empty, so the last selected piece's sprite stays after deselection.
    /// </summary>
    private void OnDeselectPiece()
    {
    }
}
