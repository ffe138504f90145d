using UnityEngine;
using System.Collections;

/// <summary>
/// The product ids of the in-app purchases, as the billing service knows them. The coin packs
/// come first, in the order of the store's buy buttons (Storebuy1 is 0 ... Storebuy7 is 6), then
/// the discount offer (7), unlock all levels (8) and unlock all guns (9).
/// </summary>
public class InAppPurchaseManager {
	public static string[] allSkus = new string[] {
		"coins_pack_1",
		"coins_pack_2",
		"coins_pack_3",
		"coins_pack_4",
		"coins_pack_5",
		"coins_pack_6",
		"coins_pack_7",
		"discount_offer",
		"unlock_all_levels",
		"unlock_all_guns"
	};
}
