/*
 * Displays a finished roll as 3D dice sorted by value. Initialize creates one hidden player skin
 * and one hidden opponent skin per Dices3d slot, then hides. Show computes each die's shown value,
 * sorts value/index pairs in ascending order and puts the skin of the original index into slot i.
 * Hide turns all slots and skins off.
 */
using RallaLia.DiceBreaker.Core;
using System;
using UnityEngine;

namespace RallaLia.DiceBreaker.Visual
{
public class ShowDiceThrowResults : VisualElement
{
    public Dice3d[] Dices3d;

    override public bool StartAsDeactivated
    {
        get { return true; }
    }

    GameObject[] _playerDices;
    GameObject[] _opponentDices;
    /// <summary>
    /// Reused pairs of [shown value, original index], one per equipment slot; Show allocates them
    /// on first use.
    /// </summary>
    int[][] _diceValues = new int[DiceBreakerRules.EQUIPMENT_SIZE][];
     
    public override void Initialize()
    {
        base.Initialize();
        CreateDices();
        Hide();
    }

    void CreateDices()
    {
        _playerDices = new GameObject[Dices3d.Length];
        _opponentDices = new GameObject[Dices3d.Length];

        for (int i = 0; i < Dices3d.Length; i++)
        {
            _playerDices[i] = Instantiate(SingleSceneSingleton<BattleManager>.Instance.PlayerDicesSkinsPrefabs[i]);
            _playerDices[i].layer = 0;
            _playerDices[i].SetActive(false);

            _opponentDices[i] = Instantiate(SingleSceneSingleton<BattleManager>.Instance.OpponentDicesSkinsPrefabs[i]);
            _opponentDices[i].layer = 0;
            _opponentDices[i].SetActive(false);
        }
    }

    public void Show(DiceRoll[] dices, bool isPlayer,  System.Action callback = null)
    {
        gameObject.SetActive(true);

        // dices needs at least EQUIPMENT_SIZE entries, and Dices3d is expected to have that many,
        // since slots and skins are indexed through these pairs.
        for (int i = 0; i < _diceValues.Length; i++)
        {
            if (_diceValues[i] == null)
            {
                _diceValues[i] = new int[2];
            }

            // A die with Negative TestStatus shows its rolled Value; any other status shows its
            // DesiredValue.
            _diceValues[i][0] = (int)(dices[i].TestStatus == DiceRoll.Status.Negative ? dices[i].Value : dices[i].DesiredValue);
            _diceValues[i][1] = i;
        }

        // Array.Sort is not stable. Shown values [5, 2, 5] sort to index 1 first, but indices 0
        // and 2 may come out in either order.
        Array.Sort(_diceValues, DiceComparer);
        for (int i = 0; i < Dices3d.Length; i++)
        {
            var dice = isPlayer ? _playerDices[_diceValues[i][1]] : _opponentDices[_diceValues[i][1]];

            dice.transform.SetParent(Dices3d[i].DiceSlot, false);
            dice.SetActive(true);
            Dices3d[i].gameObject.SetActive(true);
            Dices3d[i].Value = (DiceValue)_diceValues[i][0];
        }

        if (callback != null)
        {
            callback();
        }
    }

    int DiceComparer(int[] x, int[] y)
    {
        // Orders by shown value only; the original index plays no part.
        return x[0] - y[0];
    }

    override public void Hide(System.Action callback = null)
    {
        for (int i = 0; i < Dices3d.Length; i++)
        {
            if (Dices3d[i])
            {
                Dices3d[i].gameObject.SetActive(false);
            }
        }

        // The skin arrays are created in CreateDices, so this loop needs Initialize to have run.
        for (int i = 0; i < _playerDices.Length; i++)
        {
            _playerDices[i].SetActive(false);
            _opponentDices[i].SetActive(false);
        }

        base.Hide(callback);
    }
}
}
