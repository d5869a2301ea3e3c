/*
 * Accumulates OE status flags with bitwise OR until reset; Initialize and ResetOEStatus both clear
 * them to None.
 */
namespace ApplicationWaveForm {
	internal class ScopeStatusRegisterData {
		public Scope.OEStatusBits OEStatus { get; private set; }

		public void Initialize() {
			this.ResetOEStatus();
		}

		public void AddOrOEStatus(Scope.OEStatusBits value) {
			this.OEStatus |= value;
		}

		public void ResetOEStatus() {
			this.OEStatus = Scope.OEStatusBits.None;
		}
	}
}
