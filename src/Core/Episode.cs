/*
 * Plain data for one episode: id, index, difficulty and its battles.
 */
using RallaLia.DiceBreaker.Core;
using System;

namespace RallaLia.DiceBreaker.Core
{
    public class Episode
    {
        public string Id;
        public int Index;
        public Battle[] Battles;

        public DificultyLevel Dificulty;
    }
}
