/*
 * Builds the localized critical-chance description at a given level, caching the base key in a
 * static field.
 */
namespace RallaLia.DiceBreaker.Core.ItemsDescriptionsProviders
{
	public class DescriptionProvider_add_increase_critical_damage_chance:IItemDescriptionProvider
	{
		static string _LocalizationId = null;

		public string GetDescription (ItemLevel level)
		{
			if (_LocalizationId == null)
				_LocalizationId = "description_of_" + ItemType.add_increase_critical_damage_chance.ToString ();
			// The value is multiplied by 100 before formatting, so 0.2 appears as 20. A duration
			// above 1 switches to the "_s" key.
			return string.Format (LocalizationManager.GetLocalizedString (_LocalizationId + (GameManager.Instance.GetIncreaseCriticalDamageChanceModifireDuration (level) > 1 ? "_s" : string.Empty)),
				GameManager.Instance.GetIncreaseCriticalDamageChanceModifireValue (level) * 100,
				GameManager.Instance.GetIncreaseCriticalDamageChanceModifireDuration (level));
		}
	}
}
