/*
 * Serializable Mode variant built from replay data alone, or together with a challenger game.
 */
using UnityEngine;

[System.Serializable]
public class Replay : Mode {
	public Replay(ReplayData _replayData) : base(_replayData) {	}
	public Replay(ChallengerGame _challengerGame, ReplayData _replayData) : base (_challengerGame, _replayData) {		
	}
}
