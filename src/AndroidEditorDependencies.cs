/*
 * Defines a yes/no enum and an in-app product type enum with fixed integer values.
 */
using UnityEngine;




	public enum AN_Bool {
		Yes = 0,
		No = 1
	}

	public enum AN_InAppType {
		
		Consumable = 0,
		NonConsumable  = 1,
		Subscription = 2
	}
