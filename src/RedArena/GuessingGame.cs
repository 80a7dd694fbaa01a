/*
 * Enums for a rock-scissors-paper round; their numeric order drives index arithmetic and array
 * lookups.
 */
using UnityEngine;
using Mmo.UI;

namespace RedArena {
	public enum GuessingGameState {
		Idle = 0,
		RoundStarted,
		OptionSelected,
	}

	public enum GuessingOptionType {
		Rock = 0,
		Scissors,
		Paper,
	}

	public enum GuessingResult {
		Draw = 0,
		Win,
		Loss,
	}
}
