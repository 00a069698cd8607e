/*
 * Formats the localized special attack description with the level's damage as {0}. The key is
 * built on the first call and held in a static field.
 */
namespace RallaLia.DiceBreaker.Core.ItemsDescriptionsProviders
{
	public class DescriptionProvider_add_special_attack:IItemDescriptionProvider
	{
		static string _LocalizationId = null;

		public string GetDescription (ItemLevel level)
		{
			if (_LocalizationId == null)
				_LocalizationId = "description_of_" + ItemType.add_special_attack.ToString ();
			return string.Format (LocalizationManager.GetLocalizedString (_LocalizationId),
				GameManager.Instance.GetSpecialAttackDamage (level));
		}
	}
}
