namespace game {
	/// <summary>
	/// A positive percentage speeds the character up with the FAST particle, a negative one slows
	/// it down with the SLOW particle; both are taken back at the end.
	/// </summary>
	public class SpeedEffect : StatusEffect {
		private readonly float _percent;

		public SpeedEffect(CMovingCharacter character, float duration, float percent) : base(character, duration) {
			_percent = percent;
		}

		protected override void OnStart() {
			Change(1);
		}

		protected override void OnEnd() {
			Change(-1);
		}

		private void Change(int sign) {
			if (_percent > 0) {
				Character.SpeedPercentBuff += sign * _percent;
				Character.SetEffectByName(CMovingCharacter.ParticleEffects.FAST, sign > 0);
			}
			else {
				Character.SpeedPercentDebuff -= sign * _percent;
				Character.SetEffectByName(CMovingCharacter.ParticleEffects.SLOW, sign > 0);
			}
		}
	}
}
