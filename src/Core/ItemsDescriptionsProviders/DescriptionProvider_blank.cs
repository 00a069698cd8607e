/*
 * Returns the localized description for the blank item type. The key is cached statically, and the
 * level is ignored.
 */
namespace RallaLia.DiceBreaker.Core.ItemsDescriptionsProviders
{
	public class DescriptionProvider_blank:IItemDescriptionProvider
	{
		static string _LocalizationId = null;

		public string GetDescription (ItemLevel level)
		{
			if (_LocalizationId == null)
				_LocalizationId = "description_of_" + ItemType.blank.ToString ();
			return LocalizationManager.GetLocalizedString (_LocalizationId);
		}
	}
}
