/*
 * Abstract base for per-store commerce managers: Init first, then server messages, then Final.
 */
using UnityEngine;

namespace Brimeno.Commerce{
	public abstract class CommerceManager : MonoBehaviour{
		public abstract void Init(CommerceController controller);
		public abstract int sendServerMessage(string message);
		public abstract void Final();
	}
}
