/*
 * Steps a level up by one from Lv1 to Lv6. Lv6 and any other value, such as None, come back
 * unchanged, which caps merges at Lv6.
 */
namespace RallaLia.DiceBreaker.Core
{
	public static class ItemLevelExtension 
	{
		public static ItemLevel Increase(this ItemLevel level)
		{
			switch (level) 
			{
			case ItemLevel.Lv1:
				return ItemLevel.Lv2;
			case ItemLevel.Lv2:
				return ItemLevel.Lv3;
			case ItemLevel.Lv3:
				return ItemLevel.Lv4;
			case ItemLevel.Lv4:
				return ItemLevel.Lv5;
			case ItemLevel.Lv5:
				return ItemLevel.Lv6;
			default:
				return level;
			}
		}
	}
}
