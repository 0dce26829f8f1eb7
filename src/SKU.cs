using UnityEngine;

////////
/// SKU :
//See http://developer.android.com/guide/market/billing/billing_best_practices.html#Best20practices2

public static class SKU
{

	////////
	/// Charge Full Time SKU
	public static string ChargeFullTime = "charge_full_time";
	
	////////
	/// Charge Full Stamina SKU
	public static string ChargeFullStamina = "charge_full_stamina";
	
	////////
	/// Charge Refresh Item SKU
	public static string ChargeRefreshItem = "charge_refresh_item";

	////////
	/// Charge Keys 210 SKU
	public static string ChargeKeys210 = "charge_key_210";

	////////
	/// Charge Keys 450 and Gold SKU
	public static string ChargeKeys450AndGold = "charge_key450_gold";

	////////
	/// Charge Keys 1500 and Gold SKU
	public static string ChargeKeys1500AndGold = "charge_key1500_gold";
}
