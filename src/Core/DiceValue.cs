/*
 * Die faces One to Six map to 0 to 5, and Undefined is 6.
 */
namespace RallaLia.DiceBreaker.Core
{
    public enum DiceValue
    {
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Undefined
    }
}
