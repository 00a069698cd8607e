/*
 * Groups hit sections under a minimum and maximum points value, as read from balance.json.
 */
namespace RallaLia.DiceBreaker.Core
{
    public class AttackHitSectionsRange
    {
        public int MinPoints;
        public int MaxPoints;
        public HitSectionData[] Sections;
    }
}
