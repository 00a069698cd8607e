/*
 * One DiceBoxData for each DiceBoxSize, held as three named fields.
 */
namespace RallaLia.DiceBreaker.Core
{
    public class DiceboxesData
    {
        public DiceBoxData SmallDicesBox;
        public DiceBoxData LargeDicesBox;
        public DiceBoxData MegaDicesBox;
    }
}
