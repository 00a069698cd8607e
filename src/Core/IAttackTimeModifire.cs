/*
 * Lets an implementer change an attack time in place through a ref parameter.
 */
namespace RallaLia.DiceBreaker.Core
{
    public interface IAttackTimeModifire
    {
        void ApplyAttackTimeModifire(ref float time);
    }
}
