/*
 * Returns the localized description for add_decrease_damage. The key is built on the first call
 * and kept in a static field, and the level is not used.
 */
namespace RallaLia.DiceBreaker.Core.ItemsDescriptionsProviders
{
	public class DescriptionProvider_add_decrease_damage:IItemDescriptionProvider
	{
		static string _LocalizationId = null;

		public string GetDescription (ItemLevel level)
		{
			if (_LocalizationId == null)
				_LocalizationId = "description_of_" + ItemType.add_decrease_damage.ToString ();
			return LocalizationManager.GetLocalizedString (_LocalizationId);
		}
	}
}
