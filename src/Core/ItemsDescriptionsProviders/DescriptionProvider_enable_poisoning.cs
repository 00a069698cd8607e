/*
 * Returns the localized description for enable_poisoning, with the key cached statically. The
 * level does not change the text.
 */
namespace RallaLia.DiceBreaker.Core.ItemsDescriptionsProviders
{
	public class DescriptionProvider_enable_poisoning:IItemDescriptionProvider
	{
		static string _LocalizationId = null;

		public string GetDescription (ItemLevel level)
		{
			if (_LocalizationId == null)
				_LocalizationId = "description_of_" + ItemType.enable_poisoning.ToString ();
			return LocalizationManager.GetLocalizedString (_LocalizationId);
		}
	}
}
