/*
 * Returns the localized description for add_clock_hand_speed_modifire. The key is built once from
 * the enum name and kept in a static field, whatever the level.
 */
namespace RallaLia.DiceBreaker.Core.ItemsDescriptionsProviders
{
	public class DescriptionProvider_add_clock_hand_speed_modifire:IItemDescriptionProvider
	{
		static string _LocalizationId = null;

		public string GetDescription (ItemLevel level)
		{
			if (_LocalizationId == null)
				_LocalizationId = "description_of_" + ItemType.add_clock_hand_speed_modifire.ToString ();
			return LocalizationManager.GetLocalizedString (_LocalizationId);
		}
	}
}
