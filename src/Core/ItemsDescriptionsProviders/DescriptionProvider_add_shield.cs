/*
 * Formats the localized shield description with the level's shield duration as {0}. The key is
 * cached statically after the first call.
 */
namespace RallaLia.DiceBreaker.Core.ItemsDescriptionsProviders
{
	public class DescriptionProvider_add_shield:IItemDescriptionProvider
	{
		static string _LocalizationId = null;

		public string GetDescription (ItemLevel level)
		{
			if (_LocalizationId == null)
				_LocalizationId = "description_of_" + ItemType.add_shield.ToString ();
			return string.Format (LocalizationManager.GetLocalizedString (_LocalizationId),
				GameManager.Instance.GetShieldDuration (level));
		}
	}
}
