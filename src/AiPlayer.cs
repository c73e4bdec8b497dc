/*
 * Spawns the AI side's pieces and runs its turn loop. A coroutine calls SwitchMode every 1.5
 * seconds while the static AiActive flag is true, and a captured or delivered flag clears that
 * flag. SwitchMode picks attack or escape from the share of spawned pieces still active.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AiPlayer : BasePlayer
{
    public static AiPlayer Instance { get; set; }
    public string sceneToLoad;

    protected MyDictionary moveDictionary;
    private IMoveMode moveMode;
    public static bool AiActive;


    private void Start()
    {
        SpawnAll(false, PlayManager.Instance.enemyPieces);
        SpawnDetailList = PlayManager.Instance.enemyPieces.ToList<string>();

        OnAllSummon += OnAllSummoned;
        Flag.OnFlagCaptured += OnFlagCapturedAndReachedGoal;
        Flag.OnFlagReachedGoal += OnFlagCapturedAndReachedGoal;

        moveMode = new AiMoveMode();
        AiActive = true;
        // The coroutine is started by name, so this string must match the method name AiCoroutine.
        StartCoroutine("AiCoroutine");
        Instance = this;
    }
    private void OnDestroy()
    {
        OnAllSummon -= OnAllSummoned;
        Flag.OnFlagCaptured -= OnFlagCapturedAndReachedGoal;
        Flag.OnFlagReachedGoal -= OnFlagCapturedAndReachedGoal;
    }
    private void OnAllSummoned()
    {
        Debug.Log(ActiveList.Count + " ai active GO");
    }
    private void OnFlagCapturedAndReachedGoal(bool flagTeam)
    {
        AiActive = false;
        Debug.Log("AI stop");
    }

    private IEnumerator AiCoroutine()
    {
        while (AiActive)
        {
            SwitchMode();
            yield return new WaitForSeconds(1.5f);
        }
    }
    private void SwitchMode()
    {
        if (Manager.IsWhiteTurn == false)
        {
            // The AI attacks while more than 40% of its spawned pieces are alive. With 9 of 21
            // left (42.9%) it attacks; with 8 of 21 (38.1%) it escapes.
            if (CurrentPercentage() > 40.0f)
            {
                Debug.Log("Attack");
                moveMode.AttackMove();
            }

            else
            {
                moveMode.EscapeMove();
                Debug.Log("Escape");
            }
        }
    }
    private float CurrentPercentage() => ((float)ActiveList.Count / SpawnDetailList.Count) * 100;

    protected class MyDictionary : Dictionary<int, MyValue>
    {
        /// <summary>
        /// Pairs a move number with its target x and y. base.Add throws if the key is already
        /// present.
        /// </summary>
        public void Add(int key, int Xvalue, int Yvalue)
        {
            MyValue value;

            value.ValueX = Xvalue;
            value.ValueY = Yvalue;

            base.Add(key, value);
        }
    }
    protected struct MyValue
    {
        public int ValueX;
        public int ValueY;
    }
}
