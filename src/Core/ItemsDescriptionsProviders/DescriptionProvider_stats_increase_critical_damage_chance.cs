/*
 * Formats the critical-chance stats description, with the key cached statically.
 */
namespace RallaLia.DiceBreaker.Core.ItemsDescriptionsProviders
{
	public class DescriptionProvider_stats_increase_critical_damage_chance:IItemDescriptionProvider
	{
		static string _LocalizationId = null;

		public string GetDescription (ItemLevel level)
		{
			if (_LocalizationId == null)
				_LocalizationId = "description_of_" + ItemType.stats_increase_critical_damage_chance.ToString ();
			// The stats value is multiplied by 100, so 0.05 is shown as 5.
			return string.Format (LocalizationManager.GetLocalizedString (_LocalizationId),
				GameManager.Instance.GetCriticalDamageChanceStatsModifireValue (level) * 100);
		}
	}
}
