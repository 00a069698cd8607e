/*
 * Returns the localized description for the skin item type. The key is built once and the level is
 * ignored.
 */
namespace RallaLia.DiceBreaker.Core.ItemsDescriptionsProviders
{
	public class DescriptionProvider_skin:IItemDescriptionProvider
	{
		static string _LocalizationId = null;

		public string GetDescription (ItemLevel level)
		{
			if (_LocalizationId == null)
				_LocalizationId = "description_of_" + ItemType.skin.ToString ();
			return LocalizationManager.GetLocalizedString (_LocalizationId);
		}
	}
}
