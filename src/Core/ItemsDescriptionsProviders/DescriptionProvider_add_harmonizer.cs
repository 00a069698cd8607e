/*
 * Builds the localized harmonizer description, caching the base key in a static field on the first
 * call.
 */
namespace RallaLia.DiceBreaker.Core.ItemsDescriptionsProviders
{
	public class DescriptionProvider_add_harmonizer:IItemDescriptionProvider
	{
		static string _LocalizationId = null;

		public string GetDescription (ItemLevel level)
		{
			if (_LocalizationId == null)
				_LocalizationId = "description_of_" + ItemType.add_harmonizer.ToString ();
			// A duration above 1 selects the key with the "_s" suffix, so a duration of 1 uses the
			// plain key and 3 uses the suffixed one. The duration fills {0}.
			return string.Format (LocalizationManager.GetLocalizedString (_LocalizationId + (GameManager.Instance.GetHarmonizerModifireDuration (level) > 1 ? "_s" : string.Empty)),
				GameManager.Instance.GetHarmonizerModifireDuration (level));
		}
	}
}
