/*
 * Builds the localized defense description at a given level, caching the base key in a static
 * field.
 */
namespace RallaLia.DiceBreaker.Core.ItemsDescriptionsProviders
{
	public class DescriptionProvider_add_increase_defense:IItemDescriptionProvider
	{
		static string _LocalizationId = null;

		public string GetDescription (ItemLevel level)
		{
			if (_LocalizationId == null)
				_LocalizationId = "description_of_" + ItemType.add_increase_defense.ToString ();
			// The key uses add_increase_defense, while the numbers come from the defense chance
			// settings. {0} is the value, {1} is the duration, and "_s" is added above 1.
			return string.Format (LocalizationManager.GetLocalizedString (_LocalizationId + (GameManager.Instance.GetIncreaseDefenseChanceModifireDuration (level) > 1 ? "_s" : string.Empty)),
				GameManager.Instance.GetIncreaseDefenseChanceModifireValue (level),
				GameManager.Instance.GetIncreaseDefenseChanceModifireDuration (level));
		}
	}
}
