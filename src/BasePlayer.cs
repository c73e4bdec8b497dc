/*
 * Shared base for the players. SpawnAll turns a list of "index|x|y" strings into piece
 * GameObjects, registers each one in the board manager's ArmyPieces grid and in ActiveList, then
 * raises the static OnAllSummon event. SummonAllEnemy places opponent pieces the same way but
 * leaves them out of ActiveList.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class BasePlayer : MonoBehaviour
{
    /// <summary>
    /// This is static, so every player parents its pieces under the same transform.
    /// </summary>
    public static Transform parent;

    private List<GameObject> _activeList;
    [SerializeField] private List<GameObject> _prefabList;

    public bool isHumanPlayer;

    /// <summary>
    /// Reads GameBoardManager.Instance on every access, so it always follows the current instance.
    /// </summary>
    public GameBoardManager Manager => _manager = GameBoardManager.Instance;
    private GameBoardManager _manager;
    public bool isTeamWhite;


    public List<GameObject> PrefabList => _prefabList;
    public List<GameObject> ActiveList => _activeList;
    protected List<string> SpawnDetailList;


    public delegate void Summon();
    public static event Summon OnAllSummon;


    public void SpawnAll(bool teamBool,List<string> spawnList)
    {
        _activeList = new List<GameObject>();
        isTeamWhite = teamBool;
        SpawnDetailList = new List<string>();
        foreach (string s in spawnList)
        {
            SpawnDetailList.Add(s);
            string[] details = s.Split('|');
            // For "3|4|0" this spawns prefab 3 at x=4, y=0. A non-numeric part makes int.Parse
            // throw, and a string with fewer than three parts fails on the index.
            SpawnPiece(int.Parse(details[0]), int.Parse(details[1]), int.Parse(details[2]), teamBool);
        }
        OnAllSummon?.Invoke();
    }
    protected void SummonAllEnemy(bool teamBool, List<string> spawnList)
    {
        foreach (string s in spawnList)
        {
            string[] details = s.Split('|');
            PhotonEnemySpawnPiece(int.Parse(details[0]), int.Parse(details[1]), int.Parse(details[2]), teamBool);
        }
    }

    protected void PhotonEnemySpawnPiece(int index, int x, int y, bool isTeamWhite)
    {
        Debug.Log(index + " <index " + x + " <x  " + y + " <y " + isTeamWhite + " <team");

        // Non-white pieces turn 180 degrees about Y so they face the other side.
        Quaternion rotValue = isTeamWhite ? Quaternion.identity : Quaternion.Euler(0, 180, 0);
        GameObject newGO = Instantiate(_prefabList[index], Manager.GetTileCenter(x, y), rotValue);
        newGO.transform.SetParent(parent);
        Manager.ArmyPieces[x, y] = newGO.GetComponent<GamePieces>();
        Manager.ArmyPieces[x, y].SetPosition(x, y);
        Manager.ArmyPieces[x, y].isWhite = isTeamWhite;
    }
    private void SpawnPiece(int index, int x, int y, bool isTeamWhite)
    {
        Debug.Log(index + " <index " + x + " <x  " + y + " <y " + isTeamWhite + " <team");

        Quaternion rotValue = isTeamWhite ? Quaternion.identity : Quaternion.Euler(0, 180, 0);
        GameObject newGO = Instantiate(_prefabList[index], Manager.GetTileCenter(x, y), rotValue);
        newGO.transform.SetParent(parent);
        Manager.ArmyPieces[x, y] = newGO.GetComponent<GamePieces>();
        Manager.ArmyPieces[x, y].SetPosition(x, y);
        Manager.ArmyPieces[x, y].isWhite = isTeamWhite;
        _activeList.Add(newGO);
    }
    public void RemovePiece(GameObject removeGO)
    {
        _activeList.Remove(removeGO);
        Debug.Log("mine" + _activeList.Count);
    }
    /// <summary>
    /// Drops every entry whose GameObject is itself active. Inactive ones stay in the list.
    /// </summary>
    public void RemoveAll() => _activeList.RemoveAll(go => go.activeSelf);
}
