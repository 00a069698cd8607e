/*
 * Builds the localized damage-increase description at a given level, with the base key cached
 * statically.
 */
namespace RallaLia.DiceBreaker.Core.ItemsDescriptionsProviders
{
	public class DescriptionProvider_add_increase_damage:IItemDescriptionProvider
	{
		static string _LocalizationId = null;

		public string GetDescription (ItemLevel level)
		{
			if (_LocalizationId == null)
				_LocalizationId = "description_of_" + ItemType.add_increase_damage.ToString ();
			// {0} is the modifier value and {1} its duration, and a duration greater than 1 picks
			// the "_s" variant of the key.
			return string.Format (LocalizationManager.GetLocalizedString (_LocalizationId + (GameManager.Instance.GetIncreaseDamageModifireDuration (level) > 1 ? "_s" : string.Empty)),
				GameManager.Instance.GetIncreaseDamageModifireValue (level),
				GameManager.Instance.GetIncreaseDamageModifireDuration (level));
		}
	}
}
