/*
 * Lengthens the attack time by a level-dependent fraction: a value of 0.5 turns 4 seconds into 6,
 * applied in place through the ref parameter.
 */
namespace RallaLia.DiceBreaker.Core
{
    public class IncreaseAttackTimeModifire : ModifireBase, IAttackTimeModifire
    {
        public IncreaseAttackTimeModifire(ItemLevel level, bool isPlayer)
            : base(level, isPlayer)
        {
            _duration = GameManager.Instance.GetIncreaseAttackTimeModifireDuration(level);
        }

        public void ApplyAttackTimeModifire(ref float time)
        {
            time *= 1 + GameManager.Instance.GetIncreaseAttackTimeModifireValue(Level);
        }
    }
}
