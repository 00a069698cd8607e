/*
 * Formats the attack-time stats description with the level's stats modifier value as {0}. The key
 * is cached in a static field.
 */
namespace RallaLia.DiceBreaker.Core.ItemsDescriptionsProviders
{
	public class DescriptionProvider_stats_increase_attack_time:IItemDescriptionProvider
	{
		static string _LocalizationId = null;

		public string GetDescription (ItemLevel level)
		{
			if (_LocalizationId == null)
				_LocalizationId = "description_of_" + ItemType.stats_increase_attack_time.ToString ();
			return string.Format (LocalizationManager.GetLocalizedString (_LocalizationId),
				GameManager.Instance.GetAttackTimeStatsModifireValue (level));
		}
	}
}
