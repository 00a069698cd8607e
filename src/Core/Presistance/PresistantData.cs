/*
 * Save-file root: a timestamp, string variables, player data and a three-level jagged array of
 * battle statuses.
 */
using System;
using System.Collections.Generic;

namespace RallaLia.DiceBreaker.Core.Presistance
{
    public class PresistantData
    {
        public DateTime Date;
        public Dictionary<string, string> Variables;
        public PresistantPlayerData PlayerData;
        public BattleStatus[][][] Statuses;
    }
}
