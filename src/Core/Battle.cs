/*
 * Holds one battle's setup data and a completion status that can be shared along a chain of linked
 * battles, so reading or marking one battle reflects the battle it continues with.
 */
using RallaLia.DiceBreaker.Core;
using UnityEngine;

namespace RallaLia.DiceBreaker.Core
{
    public class Battle 
    {
        public string OpponentId;
        public string ShopkeeperId;
        public string BeforeCutsceneId;
        public string AfterCutsceneId;
        public string BattleBackgroundId;
        public string MusicClipName;
        public bool Hidden;
        public Battle ContinueWidth;
        public string OverwrittenPlayerId;
        public float WinCondition;
        public bool RestartPlayerLife;

        BattleStatus _status;

        public BattleStatus Status
        {
            get
            {
                // Reading follows ContinueWidth to the end of the chain, so a linked battle
                // reports the last battle's status; the chain must not loop back on itself, or
                // this recurses without end.
                return ContinueWidth == null ? this._status : ContinueWidth.Status;
            }
            set
            {
                if (ContinueWidth == null)
                {
                    this._status = value;
                }
                else
                {
                    ContinueWidth.Status = value;
                    // Writing goes down the chain first and also keeps a local copy, so if
                    // ContinueWidth is later cleared the battle still returns the last value
                    // written through it, not later writes made directly to the linked battle.
                    this._status = value;
                }
            }
        }


        public DificultyLevel Dificulty;
    }
}
