/*
 * One die's result: the rolled Value, the DesiredValue and a test status that starts Unknown;
 * every roll sets both values together.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Core
{
    public class DiceRoll
    {
        public DiceValue DesiredValue = DiceValue.Undefined;
        public DiceValue Value = DiceValue.Undefined;
        public DiceRoll.Status TestStatus;

        public DiceRoll()
        {
            this.TestStatus = DiceRoll.Status.Unknown;
            Roll();
        }
        public DiceRoll(DiceValue initialValue)
        {
            this.TestStatus = DiceRoll.Status.Unknown;
            this.DesiredValue = Value = initialValue;
        }
        public static DiceValue RadnomRoll()
        {
            // Random.Range with int bounds excludes the maximum, so results have underlying values
            // 0 through 5.
            return (DiceValue)Random.Range(0, 6);
        }
        public void Roll()
        {
            DesiredValue = Value = RadnomRoll();
        }

        public enum Status
        {
            Unknown,
            Positive,
            Negative,
        }
    }
}
