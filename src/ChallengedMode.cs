/*
 * Serializable Mode variant whose constructor passes a challenged game, replay data and challenge
 * result straight to Mode.
 */
using UnityEngine;

[System.Serializable]
public class ChallengedMode : Mode {
    public ChallengedMode(ChallengedGame _challengedGame, ReplayData _replayData, ChallengeResult _challengeResult) :
        base(_challengedGame, _replayData, _challengeResult) {
    }
}
