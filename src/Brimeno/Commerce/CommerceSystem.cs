/*
 * Abstract base for one ad system that managers show, hide and shut down by key.
 */
using UnityEngine;

namespace Brimeno.Commerce{
	public abstract class CommerceSystem : MonoBehaviour {
		public abstract void showBanner(TYPE_COMMERCE typeCommerce = TYPE_COMMERCE.NONE);
		public abstract void hideBanner();
		public abstract void Final();
	}
}
