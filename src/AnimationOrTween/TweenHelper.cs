namespace AnimationOrTween
{
	/// <summary>
	/// Direction that the tween is supposed to play.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The values -1, 0 and 1 follow the sign of the play direction.
		/// </summary>
		Reverse = -1,   // Play in reverse
		Toggle = 0,     // Play forward if not playing forward already
		Forward = 1,    // Play forward
	}

	/// <summary>
	///    When will the object be active?
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Do nothing -- doesn't change state of the game object.
		/// </summary>

		DoNothing = 0,

		/// <summary>
		/// Enables the game object before playing the tween.
		/// </summary>

		EnableThenPlay = 1,
	}

	/// <summary>
	/// Will the object be active when the tween finishes?
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Only if we're playing in reverse.
		/// </summary>

		DisableAfterReverse = -1,

		/// <summary>
		/// Don't disable the game object -- do nothing.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// Disable the game object if the tween finished playing forward.
		/// </summary>

		DisableAfterForward = 1,
	}
}
